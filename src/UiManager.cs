using UnityEngine;

/// <summary>
/// Persistent UI: the GUI skin, whether the level takes input, the in-game pause menu and the way
/// back to the main menu.
/// </summary>
public class UiManager : MonoBehaviour
{
	//SINGLETON
	private static UiManager instance;
	public static UiManager Instance{get{ return instance;}}

	public delegate void EndGame();
	public event EndGame OnEndGame;

	public GUISkin uiSkin;
	public bool CheckForUserInput;
	/// <summary>
	/// Holds the InGameButtons; shown while the game is paused.
	/// </summary>
	public GameObject inGameMenu;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}

		inGameMenu.SetActive(false);
	}

	void Start()
	{
		AppManager.Instance.OnGameTogglePaused += ShowInGameMenu;
		LevelManager.Instance.LevelStartedLoading += LevelLoading;
	}

	/// <summary>
	/// No input while a level loads; LevelControl accepts it again once the new level is in.
	/// </summary>
	void LevelLoading()
	{
		CheckForUserInput = false;
	}

	void ShowInGameMenu()
	{
		inGameMenu.SetActive(AppManager.Instance.gamePaused);
		AppManager.Instance.ToggleCursor(AppManager.Instance.gamePaused);
	}

	public void ResumeGame()
	{
		if (AppManager.Instance.gamePaused)
		{
			AppManager.Instance.TogglePause();
		}
	}

	/// <summary>
	/// Leaves the game for the main menu; listeners save what they hold first.
	/// </summary>
	public void MainMenu()
	{
		OnEndGame = AppManager.Living(OnEndGame);

		if (OnEndGame != null)
		{
			OnEndGame();
		}

		AppManager.Instance.gamePaused = false;
		Time.timeScale = 1f;
		inGameMenu.SetActive(false);
		BackToMainMenu();
	}

	public void BackToMainMenu()
	{
		LevelManager.Instance.LoadLevelNow(Flags.Levels.MainMenu);
	}
}
