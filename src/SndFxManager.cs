using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent sound effects: one source that is moved to where a sound happens, and the door,
/// entrance and gate clips.
/// </summary>
public class SndFxManager : MonoBehaviour
{
	//SINGLETON
	private static SndFxManager instance;
	public static SndFxManager Instance{get{ return instance;}}

	public AudioSource audioSrc;
	public AudioClip LockedDoorSnd;
	public AudioClip EntranceOpenSnd;
	public AudioClip EntranceCloseSnd;
	public AudioClip GateOpenSnd;
	public AudioClip GateCloseSnd;
	public AudioClip[] doorSnds;
	public AudioClip[] lockedDoorSnds;
	public float fadeSpeed = 1f;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	/// <summary>
	/// A random door clip; doors that started locked creak from their own set.
	/// </summary>
	public AudioClip ReturnRandomDoor(bool wasLocked)
	{
		AudioClip[] clips = wasLocked ? lockedDoorSnds : doorSnds;

		if (clips.Length == 0)
			return null;

		return clips[Random.Range(0, clips.Length)];
	}

	public void SendToPositionAndPlayClip(Vector3 pos, AudioClip clip)
	{
		PlayAt(pos, clip, false);
	}

	public void SendToPositionAndPlayClipLooping(Vector3 pos, AudioClip clip)
	{
		PlayAt(pos, clip, true);
	}

	void PlayAt(Vector3 pos, AudioClip clip, bool loop)
	{
		StopAllCoroutines();
		audioSrc.Stop();
		audioSrc.transform.position = pos;
		audioSrc.clip = clip;
		audioSrc.loop = loop;
		audioSrc.volume = AppManager.Instance ? AppManager.Instance.pprefsEnvironmentVolume : 1f;
		audioSrc.Play();
	}

	public bool SndFxIsPlaying()
	{
		return audioSrc.isPlaying;
	}

	public void FadeOutCurrentAudio()
	{
		StartCoroutine(FadeOut());
	}

	IEnumerator FadeOut()
	{
		while (audioSrc.volume > 0f)
		{
			audioSrc.volume = Mathf.MoveTowards(audioSrc.volume, 0f, fadeSpeed * Time.deltaTime);
			yield return null;
		}

		StopAudio();
	}

	public void StopAudio()
	{
		audioSrc.Stop();
	}
}
