/*
 * Toggles its own audio on each click. Starting it fades down the AudioManager's current track and
 * sends PauseAudio to disableAudioOnThis. Pausing it fades that track back up. The child sprite
 * shows offState while playing and onState while paused.
 */
using UnityEngine;

public class PlayAudioButton : MonoBehaviour {

	public GameObject	disableAudioOnThis;
	
	public string onState;
	public string offState;
	
	private UISprite sprite;
	
	public bool paused = true;
	
	void Awake()
	{
		sprite = gameObject.GetComponentInChildren<UISprite>();
	}
	
	void Play()
	{
		
		if(paused)
		{
			StartCoroutine(AudioManager.Instance.FadeDownCurrentPlaying(0.05f));
			audio.Play();
			if(disableAudioOnThis)
			{
				disableAudioOnThis.SendMessage("PauseAudio");
			}

			paused = false;
			sprite.spriteName = offState;
		}
		else
		{
			StartCoroutine(AudioManager.Instance.FadeUpCurrentPlaying(0.5f));
			audio.Pause();
			paused = true;
			sprite.spriteName = onState;
		}
	}
	
	public virtual void OnClick()
	{
		Play();
	}
	
	public virtual void SetOnState()
	{
		if(sprite)
		{
			sprite.spriteName = onState;
		}
	}
	
	public virtual void SetOffState()
	{
		if(sprite)
		{
			sprite.spriteName = offState;
		}
	}
	
	public void PauseAudio()
	{
		audio.Pause();
		paused = true;
		sprite.spriteName = onState;
	}
	
	/// <summary>
	/// Unlike PauseAudio, this leaves the sprite unchanged.
	/// </summary>
	public void StopAudio()
	{
		audio.Stop();
		paused = true;
	}
	
}
