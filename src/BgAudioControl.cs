/*
 * Loops one background clip per area (outside, inside and cellar) on this object's AudioSource,
 * scaled by the stored environment volume. Start hooks the game's pause toggle and reads that
 * volume. The Start methods switch clips, and FadeOut hands the source to the audio manager and
 * stops it when the fade reports completion.
 */
using UnityEngine;

public class BgAudioControl : MonoBehaviour {
	
	public AudioClip outside; //clips
	public AudioClip inside;
	public AudioClip cellar;
	
	public float outsideVolume = 0.85f; //volumes
	public float insideVolume = 0.65f;
	public float cellarVolume = 0.35f;
	
	private float baseVolume = 1f;
	private bool pausedByGame;
	
	
	void Start () {
		AppManager.Instance.OnGameTogglePaused += TogglePause;
		
		baseVolume = AppManager.Instance.pprefsEnvironmentVolume;
		
		audio.volume = baseVolume;
		audio.loop = true;
	}	
	
	//-------------------------------------------
	public void TogglePause(){
		// Only a loop the pause caught playing plays again.
		if( audio.isPlaying ){
			audio.Pause ();
			// Marks that the game's pause stopped the loop, so a clip switch or fade that stopped
			// it is not resumed.
			pausedByGame = true;
		} else if( pausedByGame ){
			audio.Play ();
			pausedByGame = false;
		}		
	}
		
	//-------------------------------------------
	public void StartOutsideAudio(){
		// Re-entering the same area returns here, so the loop keeps playing without restarting.
		if( audio.clip == outside ) return;
		
		audio.Stop (); // stop current loop
		audio.clip = outside;
		// With outsideVolume at 0.85 and a stored volume of 1, this plays at 0.85.
		Play( baseVolume * outsideVolume );
	}
	
	//-------------------------------------------
	public void StartInsideAudio(){
		if( audio.clip == inside ) return;
		
		audio.Stop (); // stop current loop
		audio.clip = inside;
		Play( baseVolume * insideVolume );
	}
	
	//-------------------------------------------
	public void StartCellarAudio(){
		if( audio.clip == cellar ) return;
		
		audio.Stop (); // stop current loop
		audio.clip = cellar;
		Play( baseVolume * cellarVolume );
	}

	
	//-------------------------------------------
	public void FadeOut(){ // fadeout
		AudioManager.Instance.FadeOutAudioChannelComplete += StopAudio;
		StartCoroutine( AudioManager.Instance.FadeOutAudioChannel( audio, false ) );
	}

	//-------------------------------------------
	private void StopAudio(){
		// The handler unsubscribes itself, so each FadeOut subscription stops the source at most
		// once.
		AudioManager.Instance.FadeOutAudioChannelComplete -= StopAudio;
		audio.Stop ();
	}

	//-------------------------------------------
	private void OnApplicationQuit(){
		// The check skips unhooking when no AppManager instance is left.
		if( AppManager.Instance ){
			AppManager.Instance.OnGameTogglePaused -= TogglePause;
		}
	}

	//-------------------------------------------
	private void Play( float vol ){
		audio.volume = vol;
		AudioManager.Instance.FadeInAudioChannel( audio, audio.volume );
		audio.Play ();
	}
}
