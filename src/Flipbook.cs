using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows a set of pages one after another on the screen while their sound plays.
/// </summary>
public class Flipbook : MonoBehaviour
{
	public GUITexture screen;
	public AudioSource audioSrc;
	public float secondsPerPage = 0.1f;

	public virtual void SetupAndPlay(List<Texture> pages, AudioClip snd)
	{
		audioSrc.clip = snd;
		audioSrc.Play();
		StartCoroutine(FlipPages(pages));
	}

	IEnumerator FlipPages(List<Texture> pages)
	{
		foreach (Texture page in pages)
		{
			screen.texture = page;
			yield return new WaitForSeconds(secondsPerPage);
		}

		audioSrc.Stop();
		Finished();
	}

	/// <summary>
	/// Hides the screen and tells the film player.
	/// </summary>
	public void Finished()
	{
		screen.enabled = false;

		if (MovieManagerMk2.Instance)
		{
			MovieManagerMk2.Instance.MovieFinished();
		}
	}
}
