/*
 * Sends a click to UiManager based on buttonMode: MainMenu and Resume call the matching method,
 * and any other mode does nothing.
 */
using UnityEngine;

public class InGameButton : MonoBehaviour {

	public Flags.ButtonMode buttonMode;
	
	public virtual void OnClick()
	{
		switch(buttonMode)
		{
			case Flags.ButtonMode.MainMenu:
				UiManager.Instance.MainMenu();
				break;
			case Flags.ButtonMode.Resume:
				UiManager.Instance.ResumeGame();
				break;
			default:
				break;
		}
	}
}
