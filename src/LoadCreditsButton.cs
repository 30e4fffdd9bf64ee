/*
 * On click, passes this object and the name LoadLevel to PutPhoneAway. LoadLevel fades out the
 * current audio and loads GameOver.
 */
using UnityEngine;

public class LoadCreditsButton : MonoBehaviour {
	
	public PhoneMenuControl pmc;
	
	void LoadLevel()
	{
		StartCoroutine(AudioManager.Instance.FadeDownCurrentPlaying(0.0f));
		LevelManager.Instance.LoadLevelNow(Flags.Levels.GameOver);
	}
	
	public virtual void OnClick()
	{
		pmc.PutPhoneAway(gameObject, "LoadLevel");
	}
}
