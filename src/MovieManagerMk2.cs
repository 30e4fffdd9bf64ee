using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An orphan's film, as the film player finds it: a MovieTexture, or else pages and their sound.
/// </summary>
[System.Serializable]
public class OrphanMovie
{
	public Flags.Orphan orphan;
	public Flags.Movie name;
	public MovieTexture movieTx;
	public List<Texture> pages;
	public AudioClip pagesSnd;
}

/// <summary>
/// Plays an orphan's film on the screen that reported in, full screen, and tells when it ends.
/// </summary>
public class MovieManagerMk2 : MonoBehaviour
{
	//SINGLETON
	private static MovieManagerMk2 instance;
	public static MovieManagerMk2 Instance{get{ return instance;}}

	public delegate void MovieEvent();
	public event MovieEvent OnFinishedMovie;

	public OrphanMovie[] movies;
	MovieControl screen;
	/// <summary>
	/// The film on the screen; null when none plays.
	/// </summary>
	OrphanMovie onScreen;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	void Start()
	{
		AppManager.Instance.OnGameTogglePaused += TogglePause;
		UiManager.Instance.OnEndGame += EndGame;
	}

	/// <summary>
	/// Pauses and resumes the film with the game. The screen's Update waits meanwhile, as it would
	/// take the paused film for ended.
	/// </summary>
	void TogglePause()
	{
		if (onScreen == null)
			return;

		bool play = !AppManager.Instance.gamePaused;

		if (onScreen.movieTx)
			screen.TogglePlay(play);
		else if (play)
			screen.audioSrc.Play();
		else
			screen.audioSrc.Pause();

		screen.enabled = play;
	}

	/// <summary>
	/// Leaving the game from the pause menu: the screen takes the paused film for ended.
	/// </summary>
	void EndGame()
	{
		screen.enabled = true;
	}

	public void MovieReportIn(MovieControl mc)
	{
		screen = mc;
	}

	public void PlayThisMovie(Flags.Orphan orphan, Flags.Movie movie)
	{
		foreach (OrphanMovie om in movies)
		{
			if (om.orphan == orphan && om.name == movie)
			{
				if (PlayerManagerMk2.Instance)
					PlayerManagerMk2.Instance.fullscreen = true;

				onScreen = om;

				if (om.movieTx)
					screen.SetupAndPlay(om.movieTx);
				else
					screen.SetupAndPlay(om.pages, om.pagesSnd);
				return;
			}
		}

		Debug.LogWarning("No film " + movie + " for " + orphan);
	}

	/// <summary>
	/// Called by the screen when its film has ended.
	/// </summary>
	public void MovieFinished()
	{
		onScreen = null;

		if (PlayerManagerMk2.Instance)
			PlayerManagerMk2.Instance.fullscreen = false;

		if (OnFinishedMovie != null)
		{
			OnFinishedMovie();
		}
	}
}
