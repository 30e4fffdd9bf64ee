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

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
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
		if (PlayerManagerMk2.Instance)
			PlayerManagerMk2.Instance.fullscreen = false;

		if (OnFinishedMovie != null)
		{
			OnFinishedMovie();
		}
	}
}
