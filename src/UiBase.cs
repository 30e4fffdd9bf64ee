using UnityEngine;

/// <summary>
/// ui base
/// </summary>
public class UiBase : MonoBehaviour
{
	public Vector2		screenCenter;

	/// <summary>
	/// default awake
	/// </summary>
	public virtual void Awake()
	{
		// Taken once at Awake and not updated if the resolution changes later.
		screenCenter = new Vector2( Screen.width / 2f, Screen.height / 2f );
	}

	/// <summary>
	/// default gui skin
	/// </summary>
	public virtual void OnGUI()
	{
		// Requires UiManager.Instance to exist whenever this object draws GUI.
		GUI.skin = UiManager.Instance.uiSkin;
	}
}
