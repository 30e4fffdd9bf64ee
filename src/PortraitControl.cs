/*
 * Plays an orphan's recording from a portrait, resuming where it last stopped. HiLight starts the
 * sound prefab, and HiLightOff or a torch switch-off fade it out. The resume position is saved
 * through SavedGamesManager under the object's name and restored in Awake. Once a recording ends,
 * the portrait stays silent for delayLength seconds before it can replay.
 */
using UnityEngine;
using System.Collections;

public class PortraitControl : MonoBehaviour {
	
	public Flags.Orphan orphan;
	public bool activeWhenTorchOn = true;
	/// <summary>
	/// This is the number of seconds that StartWait keeps waiting set after a recording finishes.
	/// </summary>
	public float delayLength = 60f;
	
	bool audioFading = false;
	bool waiting = false;
	
	/// <summary>
	/// playat is the resume point in seconds into the clip, read in LoadState and written by
	/// SaveState.
	/// </summary>
	float playat = 0f;
	
	bool isSndPlaying = false;
	GameObject sndFile;
	
	float totalPlayTime;
	
	// Code ///////////////////////////////////////////////////////////////////
	
	void Awake()
	{
		LoadState();
	}
	
	void Start ()
	{
		// The pause handler is removed again in OnApplicationQuit.
		if(AppManager.Instance)
			AppManager.Instance.OnGameTogglePaused += new AppManager.GamePaused( TogglePause );
	}
	
	public void SaveState()
	{
		if(!SavedGamesManager.Instance)
			return;
		SavedGamesManager.Instance.SaveAudioState(gameObject.name, playat);
	}
	
	public void LoadState()
	{
		if(!SavedGamesManager.Instance)
			return;
		if(SavedGamesManager.Instance.previousGameState == null )
			return;

		if(SavedGamesManager.Instance.previousGameState[gameObject.name] != null)
		{
			playat = SavedGamesManager.Instance.previousGameState[gameObject.name]["playat"].AsFloat;
		}
	}
	
	public void TogglePause () 
	{
		if(!isSndPlaying)
			return;
		
		if(AppManager.Instance.gamePaused)
			sndFile.audio.Pause();
		else
			sndFile.audio.Play();
	}
	
	public void TryInteract()
	{
		// When activeWhenTorchOn is false, TryInteract does nothing at all.
		if(activeWhenTorchOn)
		{
			HiLight();
		}
	}
	
	public void FinishInteraction()
	{
		HiLightOff();		
	}
	
	public void ChangePictureToRescued()
	{
		
	}

	public void HiLight()
	{
		// A portrait that needs the torch fades out instead of playing while the torch is off.
		if(activeWhenTorchOn && !PlayerManagerMk2.Instance.isTorchOn)
		{
	       FadeOutAudio();
		}
		else
		{
			if(waiting)
				return;
			
			if (!isSndPlaying)
			{
				// The prefab is loaded from Resources at "SndPrefabs/" plus the lowercased orphan
				// name and must carry an AudioSource with a clip.
				sndFile = Instantiate(Resources.Load("SndPrefabs/" + orphan.ToString().ToLower())) as GameObject;
				
				// Recording the clip length here is what later lets FadeOutAudio recognise a
				// finished recording.
				totalPlayTime = sndFile.audio.clip.length;
				
				sndFile.audio.time = playat;
				sndFile.audio.Play();
				
				// isSndPlaying comes from the AudioSource right after Play, so a failed start
				// leaves it false and the next HiLight tries again.
				isSndPlaying = sndFile.audio.isPlaying;
			}
		}
	}

	public void HiLightOff()
	{
		if(activeWhenTorchOn && !PlayerManagerMk2.Instance.isTorchOn)
			return;
		
		if(waiting)
				return;
		
		FadeOutAudio();
	}


	void FadeOutAudio()
	{
		if(isSndPlaying)
		{
			// The current time is captured before fading, so the next HiLight resumes from this
			// point.
			playat = sndFile.audio.time;
			
			SaveState();
			
			if(!audioFading)
			{
				if(AudioManager.Instance != null)
				{
					audioFading = true;
					StartCoroutine( AudioManager.Instance.FadeOutAudioChannel(sndFile.audio, false) );
					// FadeOutDone unsubscribes itself and destroys the instance once the fade
					// completes.
					AudioManager.Instance.FadeOutAudioChannelComplete += new AudioManager.CallbackHandler(FadeOutDone);
				}
				else
				{
					sndFile.audio.Stop();
				}
			}
		}
		else
		{
			// With nothing playing, once a recording has been loaded, a playat within half a second
			// of its end counts as finished. E.g. a 30 s clip stopped at 29.6 s rewinds to 0 and
			// starts the wait.
			if(totalPlayTime > 0f && playat >= (totalPlayTime-.5f))
			{
				playat = 0f;
				waiting = true;
				
				// While waiting is set, HiLight and HiLightOff both return early, until StartWait
				// clears it.
				StartCoroutine(StartWait());
				
				if(sndFile != null)
					sndFile.audio.Stop();
			}
		}		
	}
	
	void FadeOutDone()
	{
		audioFading = false;
		AudioManager.Instance.FadeOutAudioChannelComplete -= new AudioManager.CallbackHandler(FadeOutDone);
		// Destroying the instance means the next HiLight instantiates a fresh prefab.
		Destroy(sndFile);
		sndFile = null;
		isSndPlaying = false;
	}
	
	IEnumerator StartWait()
	{
		yield return new WaitForSeconds(delayLength);
		
		waiting = false;
	}
	
	void OnApplicationQuit()
	{
		// This undoes the subscription made in Start.
		if(AppManager.Instance)
			AppManager.Instance.OnGameTogglePaused -= new AppManager.GamePaused( TogglePause );
	}
}
