using UnityEngine;

/// <summary>
/// Menu button worked by a pad button: pressing it raises UiButtonClicked.
/// </summary>
public class XboxControllerButton : MonoBehaviour
{
	public delegate void ButtonClicked(GameObject button);
	public event ButtonClicked UiButtonClicked;

	public string padButton = "Submit";

	void Update()
	{
		if (Input.GetButtonUp(padButton) && UiButtonClicked != null)
		{
			UiButtonClicked(gameObject);
		}
	}
}
