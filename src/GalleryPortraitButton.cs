/*
 * Toggles this button's own audio between playing and paused on each click, and swaps the child
 * sprite between offState (playing) and onState (paused). Before it starts, it pauses any other
 * gallery button that is playing, so only one plays at a time. Start hooks StopAudio to the
 * BackButton's OnBack event, and StopAudio unhooks itself when it runs.
 */
using UnityEngine;

public class GalleryPortraitButton : MonoBehaviour {

	public string onState;
	public string offState;
	
	private GalleryPortraitButton[] gpbtns;
	
	private UISprite sprite;
	
	public bool paused = true;
	
	void Awake()
	{
		// The list is taken once in Awake. It includes this button and only the buttons that exist
		// at that moment.
		gpbtns = FindObjectsOfType(typeof(GalleryPortraitButton)) as GalleryPortraitButton[];
		sprite = gameObject.GetComponentInChildren<UISprite>();
	}
	
	void Start()
	{
		if(AppManager.Instance)
		{
			audio.volume = AppManager.Instance.pprefsMasterVolume;
		}
		BackButton backBtn = FindObjectOfType(typeof(BackButton)) as BackButton;
		backBtn.OnBack+=StopAudio;
	}
	
	public virtual void OnClick()
	{
		Play();
	}
	
	void Play()
	{
		if(paused)
		{
			// Other buttons are paused first, so their sprites and paused flags are reset before
			// this one reports that it is playing.
			PauseOthers();
			audio.Play();
			paused = false;
			sprite.spriteName = offState;
		}
		else
		{
			audio.Pause();
			paused = true;
			sprite.spriteName = onState;
		}
	}
	
	public void StopAudio(BackButton backBtn)
	{
		backBtn.OnBack-=StopAudio; //remove this so that we don't get an error when going back from the next screen
		audio.Stop();
	}
	
	void PauseOthers()
	{
		foreach(GalleryPortraitButton pb in gpbtns)
		{
			if(pb.gameObject.audio.isPlaying)
			{
				pb.gameObject.audio.Pause();
				pb.paused = true;
				pb.sprite.spriteName = pb.onState;
			}
		}
	}
}
