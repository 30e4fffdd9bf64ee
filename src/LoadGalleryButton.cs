/*
 * On click, hands PutPhoneAway this object and LoadLevel, which fades out the current audio and
 * loads the Gallery.
 */
using UnityEngine;

public class LoadGalleryButton : MonoBehaviour {

	public PhoneMenuControl pmc;

	void LoadLevel()
	{
		StartCoroutine(AudioManager.Instance.FadeDownCurrentPlaying(0f));
		LevelManager.Instance.LoadLevelNow(Flags.Levels.Gallery);
	}
	
	public virtual void OnClick()
	{
		pmc.PutPhoneAway(gameObject, "LoadLevel");
	}
}
