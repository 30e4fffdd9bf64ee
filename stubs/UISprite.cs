// Stand-in for the UI kit's sprite widget (the kit's OnClick to a clicked object is sent by the host).
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
}
