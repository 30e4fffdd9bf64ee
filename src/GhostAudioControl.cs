using UnityEngine;

/// <summary>
/// Plays its clip once, the first time the player enters. Leaving stops or fades only a looping
/// clip of its own that is still the one playing; a one-shot clip plays on.
/// </summary>
public class GhostAudioControl : SaveBase
{
	public AudioClip ghostClip;
	public bool loop;
	public bool fadeOut;
	public bool repeatTimed;
	public float delay = 6.0f;

	void OnTriggerEnter(Collider other)
	{
		if (done)
		{
			return;
		}

		if (other.tag != "Player")
		{
			return;
		}

		if (loop)
		{
			SndFxManager.Instance.SendToPositionAndPlayClipLooping(transform.position, ghostClip);
		}
		else
		{
			SndFxManager.Instance.SendToPositionAndPlayClip(transform.position, ghostClip);
		}

		done = true;
		SaveState();
	}

	void OnTriggerExit(Collider other)
	{
		if (!loop || SndFxManager.Instance.audioSrc.clip != ghostClip)
		{
			return;
		}

		if (other.tag != "Player")
		{
			return;
		}

		if (fadeOut)
		{
			SndFxManager.Instance.FadeOutCurrentAudio();
		}
		else
		{
			SndFxManager.Instance.StopAudio();
		}
	}
}
