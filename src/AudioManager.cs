using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent music player: one music source, clips by Flags.MusicType, and fades for any source.
/// </summary>
public class AudioManager : MonoBehaviour
{
	//SINGLETON
	private static AudioManager instance;
	public static AudioManager Instance{get{ return instance;}}

	public delegate void CallbackHandler();
	public event CallbackHandler FadeOutAudioChannelComplete;

	public AudioSource audioSrc;
	/// <summary>
	/// Indexed by Flags.MusicType.
	/// </summary>
	public AudioClip[] music;
	/// <summary>
	/// Volume change per second of every fade.
	/// </summary>
	public float fadeSpeed = 1f;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public AudioClip ReturnMusic(Flags.MusicType which)
	{
		return music[(int)which];
	}

	/// <summary>
	/// Stops the music and sets the clip silent, ready to play and fade up.
	/// </summary>
	public void LoadClipReadyToPlay(AudioClip clip, bool loop)
	{
		StopAudioSequence();
		audioSrc.clip = clip;
		audioSrc.loop = loop;
		audioSrc.volume = 0f;
	}

	public void Play()
	{
		audioSrc.Play();
	}

	public void PlayMusic(Flags.MusicType which, bool loop)
	{
		LoadClipReadyToPlay(ReturnMusic(which), loop);
		audioSrc.volume = AppManager.Instance.pprefsMasterVolume;
		Play();
	}

	public IEnumerator FadeUpCurrentPlaying(float toVolume)
	{
		return FadeVolume(audioSrc, toVolume);
	}

	public IEnumerator FadeDownCurrentPlaying(float toVolume)
	{
		return FadeVolume(audioSrc, toVolume);
	}

	IEnumerator FadeVolume(AudioSource src, float toVolume)
	{
		while (src && src.volume != toVolume)
		{
			src.volume = Mathf.MoveTowards(src.volume, toVolume, fadeSpeed * Time.deltaTime);
			yield return null;
		}
	}

	/// <summary>
	/// Fades the source to silence, then stops it (or pauses it) and raises FadeOutAudioChannelComplete.
	/// </summary>
	public IEnumerator FadeOutAudioChannel(AudioSource src, bool pause)
	{
		// Stepped here rather than started on this object, so it runs on the caller's coroutine.
		IEnumerator fade = FadeVolume(src, 0f);
		while (fade.MoveNext())
			yield return fade.Current;

		if (src)
		{
			if (pause)
				src.Pause();
			else
				src.Stop();
		}

		if (FadeOutAudioChannelComplete != null)
		{
			FadeOutAudioChannelComplete();
		}
	}

	public void FadeInAudioChannel(AudioSource src, float toVolume)
	{
		src.volume = 0f;
		StartCoroutine(FadeVolume(src, toVolume));
	}

	public void PlaySoundFx(AudioClip clip, AudioSource src)
	{
		src.PlayOneShot(clip);
	}

	public void StopAudioSequence()
	{
		audioSrc.Stop();
	}
}
