/*
 * Makes a portrait an interactable that toggles an orphan's recording. Playing it hard-stops
 * whichever portrait GameStateManager records as currently playing, then takes that slot. While
 * sound plays, FixedUpdate stops it once the player leaves the zone or moves outOfRangeDistance
 * away. Stopping fades the sound out, saves the resume position and releases the shared state in
 * CleanUp. playat is saved under the object's name on pause, fade and end of game, and restored on
 * Awake.
 */
using UnityEngine;
using System.Collections;

public class PortraitControlMk2 : vp_Interactable {
	
	public Flags.Orphan orphan;
	public bool shortAudio = true;
	public bool userZone = false;
	public Collider zone;
	
	/// <summary>
	/// This distance is in world units from the portrait's position. Example: with 4, a player 4.2
	/// units away stops the audio.
	/// </summary>
	public float outOfRangeDistance = 4f;
	
	bool audioFading = false;
	float playat = 0f;
	
	bool isSndPlaying = false;
	GameObject sndFile;
	
	/// <summary>
	/// detectDistance is set by PlayAudio. It is cleared when a range check stops the audio, by
	/// HardStopAudio and by CleanUp.
	/// </summary>
	bool detectDistance;
	
	// Code ///////////////////////////////////////////////////////////////////
	
	public override void Awake()
	{
		LoadState();
		
		if(zone != null)
		{
			zone.isTrigger = true;
			// Layer 2 is Unity's Ignore Raycast layer, so the zone trigger does not block
			// raycasts.
			zone.gameObject.layer = 2;
		}
	}
	
	protected override void Start ()
	{
		base.Start();
		
		if(AppManager.Instance)
			AppManager.Instance.OnGameTogglePaused += new AppManager.GamePaused( TogglePause );
		
		if(UiManager.Instance)
			UiManager.Instance.OnEndGame += SaveState;

	}
	
	void FixedUpdate()
	{
		if(!detectDistance)
			return;
		
		bool stop = false;
		
		if(userZone)
		{
			// The zone test compares axis-aligned bounding boxes, so it is only as exact as those
			// boxes. It needs a zone and a collider on the player.
			if ( !zone.bounds.Intersects( PlayerManagerMk2.Instance.gameObject.collider.bounds ) ) 
			{
				stop = true;
			}
		}
		else
		{
			float distance = Vector3.Distance(PlayerManagerMk2.Instance.gameObject.transform.position, transform.position);
			if(distance >= outOfRangeDistance)
				stop = true;

		}		
		
		if(stop)
		{
			// Clearing the flag first makes the stop fire once per playback, not on every physics
			// step.
			detectDistance = false;
			StopAudio();
		}
	}
	
	public override bool TryInteract(vp_FPPlayerEventHandler player)
	{	
		// The flag is raised before the checks. It is lowered here on refusal, otherwise by
		// DelayedEndInteract one second later or by CleanUp.
		PlayerManagerMk2.Instance.portraitSwitchInUse = true;
		
		if(!collider.enabled)
		{
			PlayerManagerMk2.Instance.portraitSwitchInUse = false;
			return false;
		}
			
		PlayAudio();
		
		return true;
	}
	
	
	void PlayAudio()
	{
		if (!isSndPlaying)
		{
			// The previous portrait is stopped before this one claims the slot. If that portrait
			// was silent, its CleanUp runs at once while the slot still points to it.
			if(GameStateManager.Instance.portraitCurrentlyPlaying != null)
				GameStateManager.Instance.portraitCurrentlyPlaying.SendMessage("HardStopAudio");
			
			GameStateManager.Instance.portraitCurrentlyPlaying = gameObject;
			
			if(shortAudio)
				sndFile = Instantiate(Resources.Load("SndPrefabs/" + orphan.ToString().ToLower())) as GameObject;
			else
				sndFile = Instantiate(Resources.Load("SndPrefabs-Long/" + orphan.ToString().ToLower())) as GameObject;
			
			if(AppManager.Instance)
				sndFile.audio.volume = AppManager.Instance.pprefsVoiceVolume;
			
			sndFile.audio.time = playat;
			sndFile.audio.Play();
			
			isSndPlaying = sndFile.audio.isPlaying;
			
			// Set up for distance detection
			detectDistance = true;
			StartCoroutine(DelayedEndInteract());
		}
		else
			StopAudio();
	}

	IEnumerator DelayedEndInteract()
	{
		yield return new WaitForSeconds(1f);
		
		PlayerManagerMk2.Instance.portraitSwitchInUse = false;
	}
	
	public void TogglePause () 
	{
		if(!isSndPlaying)
			return;
		
		if(AppManager.Instance.gamePaused)
		{
			sndFile.audio.Pause();
			// Pausing also saves, so the position survives if the game ends while paused.
			SaveState();
		}
		else
			sndFile.audio.Play();
	}
	
	public void StopAudio()
	{
		FadeOutAudio();
	}
	
	/// <summary>
	/// Another portrait's PlayAudio reaches this method by SendMessage. It also turns off the range
	/// check before stopping.
	/// </summary>
	public void HardStopAudio()
	{
		detectDistance = false;
		StopAudio();
	}
	
	void CleanUp()
	{
		detectDistance = false;
		// A portrait that took over while this one faded stays the one playing.
		if(GameStateManager.Instance.portraitCurrentlyPlaying == gameObject)
			GameStateManager.Instance.portraitCurrentlyPlaying = null;
		PlayerManagerMk2.Instance.portraitSwitchInUse = false;
	}

	void FadeOutAudio()
	{
		if(isSndPlaying)
		{
			// The current time is captured before fading, so the next play resumes from this
			// point.
			playat = sndFile.audio.time;
			
			SaveState();
			
			if(!audioFading)
			{
				if(AudioManager.Instance != null)
				{
					audioFading = true;
					StartCoroutine( AudioManager.Instance.FadeOutAudioChannel(sndFile.audio, false) );
					AudioManager.Instance.FadeOutAudioChannelComplete += new AudioManager.CallbackHandler(FadeOutDone);
				}
				else
				{
					sndFile.audio.Stop();
				}
			}
		}
		else
			CleanUp();
				
	}
	
	void FadeOutDone()
	{
		CleanUp();
		
		audioFading = false;
		AudioManager.Instance.FadeOutAudioChannelComplete -= new AudioManager.CallbackHandler(FadeOutDone);
		
		// sndFile is already a GameObject, so this destroys the instantiated prefab.
		Destroy(sndFile.gameObject);
		
		sndFile = null;
		isSndPlaying = false;
	}
	
	public override void SaveState()
	{
		if(!SavedGamesManager.Instance)
			return;
		
		// playat is refreshed only while the clip is actually playing. A paused or stopped clip
		// keeps the last stored value.
		if(sndFile != null)
		{
			if(sndFile.audio.isPlaying)
			{
				playat = sndFile.audio.time;
			}
		}
		SavedGamesManager.Instance.SaveAudioState(gameObject.name, playat);
	}
	
	
	public override void LoadState()
	{
		if(!SavedGamesManager.Instance)
			return;
		if(SavedGamesManager.Instance.previousGameState == null )
			return;

		if(SavedGamesManager.Instance.previousGameState[gameObject.name] != null)
		{
			playat = SavedGamesManager.Instance.previousGameState[gameObject.name]["playat"].AsFloat;
			
			// The loaded position is written straight back through SaveAudioState.
			SaveState();
			
		}
	}
	
	
	void OnApplicationQuit()
	{
		if(AppManager.Instance)
			AppManager.Instance.OnGameTogglePaused -= new AppManager.GamePaused( TogglePause );
		if(UiManager.Instance)
			UiManager.Instance.OnEndGame -= SaveState;
	}
	
	
}
