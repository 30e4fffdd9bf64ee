using UnityEngine;

/// <summary>
/// Back button of the gallery and credits: tells its listeners, then returns to the main menu.
/// </summary>
public class BackButton : MonoBehaviour
{
	public delegate void BackHandler(BackButton backBtn);
	public event BackHandler OnBack;

	public virtual void OnClick()
	{
		if (OnBack != null)
		{
			OnBack(this);
		}

		LevelManager.Instance.LoadLevelNow(Flags.Levels.MainMenu);
	}
}
