using UnityEngine;

/// <summary>
/// Menu button: the UI kit's click raises UiButtonClicked; SetOnState/SetOffState switch its sprite.
/// </summary>
public class Button : MonoBehaviour
{
	public delegate void ButtonClicked(GameObject button);
	public event ButtonClicked UiButtonClicked;

	public string onState;
	public string offState;

	protected UISprite sprite;

	void Awake()
	{
		sprite = gameObject.GetComponentInChildren<UISprite>();
	}

	public virtual void OnClick()
	{
		if (UiButtonClicked != null)
		{
			UiButtonClicked(gameObject);
		}
	}

	public virtual void SetOnState()
	{
		if (sprite)
		{
			sprite.spriteName = onState;
		}
	}

	public virtual void SetOffState()
	{
		if (sprite)
		{
			sprite.spriteName = offState;
		}
	}
}
