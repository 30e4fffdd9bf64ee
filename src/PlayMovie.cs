/*
 * Plays the movie texture and its audio. After timeToCredits seconds, it fades out the current
 * audio and loads GameOver.
 */
using UnityEngine;
using System.Collections;

public class PlayMovie : MonoBehaviour {

	public MovieTexture movTexture;
	
	public float timeToCredits = 10f;
	
	void Start()
	{
		// When AppManager.Instance exists, Start only sets the volume and does not play the movie.
		if(AppManager.Instance)
		{
			audio.volume = AppManager.Instance.pprefsMasterVolume;
		}
		else
		{
			PlayTheMovie();
		}
	}
	
	void PlayTheMovie()
	{
		if(AppManager.Instance)
			audio.volume = AppManager.Instance.pprefsMasterVolume;
		audio.Play();
		movTexture.Play();
		StartCoroutine(WaitForMovie());
	}
	
	IEnumerator WaitForMovie()
	{
		yield return new WaitForSeconds(timeToCredits);
		StartCoroutine(AudioManager.Instance.FadeDownCurrentPlaying(0.0f));
		LevelManager.Instance.LoadLevelNow(Flags.Levels.GameOver);
	}
}
