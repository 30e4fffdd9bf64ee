using UnityEngine;

/// <summary>
/// One of a group of menu buttons (the phone skins): a click raises UiGrpButtonClicked only.
/// </summary>
public class GroupButton : Button
{
	public delegate void GroupButtonClicked(GameObject button);
	public event GroupButtonClicked UiGrpButtonClicked;

	public override void OnClick()
	{
		if (UiGrpButtonClicked != null)
		{
			UiGrpButtonClicked(gameObject);
		}
	}
}
