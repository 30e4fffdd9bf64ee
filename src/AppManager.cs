using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent root of the game: settings kept across runs, screen fades, the UI camera, the cursor,
/// pause and the end of a game.
/// </summary>
public class AppManager : MonoBehaviour
{
	//SINGLETON
	private static AppManager instance;
	public static AppManager Instance{get{ return instance;}}

	//EVENTS
	public delegate void GamePaused();
	public event GamePaused OnGameTogglePaused;
	public delegate void GameEnded();
	public event GameEnded OnGameOver;

	/// <summary>
	/// Called once when the running fade ends; cleared before the call.
	/// </summary>
	public static System.Action callbackDelegate;

	public Camera globalUiCam;
	public float fadeTime = 0.5f;
	[HideInInspector]public float fadeAlpha = 1f;

	public Flags.EndGame endGameState;
	public bool gamePaused;
	public bool RESET_KEY_TOY;
	bool gameOver;

	/// <summary>
	/// Becoming true raises OnGameOver.
	/// </summary>
	public bool GAMEOVER
	{
		get { return gameOver; }
		set
		{
			bool raise = value && !gameOver;
			gameOver = value;
			if (raise && OnGameOver != null)
				OnGameOver();
		}
	}

	//SETTINGS, kept across runs
	public float pprefsMasterVolume { get { return PlayerPrefs.GetFloat("MasterVolume", 1f); } set { PlayerPrefs.SetFloat("MasterVolume", value); } }
	public float pprefsEnvironmentVolume { get { return PlayerPrefs.GetFloat("EnvironmentVolume", 1f); } set { PlayerPrefs.SetFloat("EnvironmentVolume", value); } }
	public float pprefsVoiceVolume { get { return PlayerPrefs.GetFloat("VoiceVolume", 1f); } set { PlayerPrefs.SetFloat("VoiceVolume", value); } }
	public int pprefsSex { get { return PlayerPrefs.GetInt("Sex", 0); } set { PlayerPrefs.SetInt("Sex", value); } }
	public int pprefsTattoos { get { return PlayerPrefs.GetInt("Tattoos", 0); } set { PlayerPrefs.SetInt("Tattoos", value); } }
	public int pprefsPhoneSkin { get { return PlayerPrefs.GetInt("PhoneSkin", 0); } set { PlayerPrefs.SetInt("PhoneSkin", value); } }
	public int pprefsViewedInlineHelp { get { return PlayerPrefs.GetInt("ViewedInlineHelp", 0); } set { PlayerPrefs.SetInt("ViewedInlineHelp", value); } }

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}

		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// The Pause button works in the game world once the level accepts input.
	/// </summary>
	void Update()
	{
		if (UiManager.Instance.CheckForUserInput && LevelManager.Instance.currentLoadedLevel == Flags.Levels.World && Input.GetButtonUp("Pause"))
		{
			TogglePause();
		}
	}

	/// <summary>
	/// Game time stands still while paused; listeners pause their own sounds.
	/// </summary>
	public void TogglePause()
	{
		gamePaused = !gamePaused;
		Time.timeScale = gamePaused ? 0f : 1f;
		OnGameTogglePaused = Living(OnGameTogglePaused);

		if (OnGameTogglePaused != null)
		{
			OnGameTogglePaused();
		}
	}

	/// <summary>
	/// Drops listeners whose object went with its level; some only unsubscribe on quit.
	/// </summary>
	public static T Living<T>(T listeners) where T : System.Delegate
	{
		if (listeners == null)
			return null;

		foreach (System.Delegate listener in listeners.GetInvocationList())
		{
			if (listener.Target is Object target && !target)
				listeners = (T)System.Delegate.Remove(listeners, listener);
		}

		return listeners;
	}

	public void FadeToBlack()
	{
		StopCoroutine("Fade");
		StartCoroutine("Fade", 1f);
	}

	public void FadeFromBlack()
	{
		StopCoroutine("Fade");
		StartCoroutine("Fade", 0f);
	}

	IEnumerator Fade(float target)
	{
		// Waits a frame first, so a caller can set callbackDelegate right after starting the fade.
		do
		{
			yield return null;
			fadeAlpha = Mathf.MoveTowards(fadeAlpha, target, Time.deltaTime / fadeTime);
		}
		while (fadeAlpha != target);

		System.Action callback = callbackDelegate;
		callbackDelegate = null;

		if (callback != null)
		{
			callback();
		}
	}

	public void EnableGlobalUiCam()
	{
		globalUiCam.enabled = true;
	}

	public void DisableGlobalUiCam()
	{
		globalUiCam.enabled = false;
	}

	public void ToggleCursor(bool show)
	{
		Screen.showCursor = show;
		Screen.lockCursor = !show;
	}

	public IEnumerator QuitGame()
	{
		FadeToBlack();

		yield return new WaitForSeconds(fadeTime);

		Application.Quit();
	}
}
