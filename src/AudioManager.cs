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
	/// Volume change per second of the fades of other sources.
	/// </summary>
	public float fadeSpeed = 1f;
	int musicFade;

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

	/// <summary>
	/// Takes the music up to the master volume over that many seconds.
	/// </summary>
	public IEnumerator FadeUpCurrentPlaying(float seconds)
	{
		return FadeMusic(AppManager.Instance.pprefsMasterVolume, seconds);
	}

	/// <summary>
	/// Takes the music to silence over that many seconds (0: at once).
	/// </summary>
	public IEnumerator FadeDownCurrentPlaying(float seconds)
	{
		return FadeMusic(0f, seconds);
	}

	/// <summary>
	/// A newer fade of the music replaces an older one.
	/// </summary>
	IEnumerator FadeMusic(float toVolume, float seconds)
	{
		int fade = ++musicFade;
		float perSecond = Mathf.Abs(toVolume - audioSrc.volume) / seconds;

		while (fade == musicFade && audioSrc.volume != toVolume)
		{
			audioSrc.volume = seconds > 0f ? Mathf.MoveTowards(audioSrc.volume, toVolume, perSecond * Time.deltaTime) : toVolume;
			yield return null;
		}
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
