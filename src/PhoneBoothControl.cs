using UnityEngine;

/// <summary>
/// Payphone that rings once per save, loops the ring for a while, then stops.
/// </summary>
public class PhoneBoothControl : SaveBase {
	
	
    public AudioSource audioSrc;
    public AudioClip ring;
	private bool ringing;
	private bool pausedByGame;
    public Renderer glass;
    public bool prettyShader;
	public float delayToStopRinging = 6f;
	public float delayToListen = 10f;
	// Use this for initialization
    public override void Awake() {
        base.Awake();
	}
	
	void OnEnable() {
		if( AppManager.Instance ) {
			AppManager.Instance.OnGameTogglePaused += TogglePause;
		}
	}
	
	void OnDisable() {
		if( AppManager.Instance ) {
			AppManager.Instance.OnGameTogglePaused -= TogglePause;
		}
	}
	
	public void RingPhone() {
		//if it's already done - just bust out
		if( done ) {
			return;	
		}
		// This turns the delay into an absolute deadline. For example, 6 s rung at 100 s stops at
		// 106 s.
		delayToStopRinging += Time.time;
		//play the BROKEN PHONE!!!!!!!!!!
		audioSrc.clip = ring;
		audioSrc.loop = true;
		audioSrc.Play();
        done = true;
		// done is saved straight away, so a reloaded game never rings again.
		ringing = done;
		//save dat shizz
		SaveState();
	}
	
    void FixedUpdate() {
        if (ringing) {
            if (Time.time > delayToStopRinging) {
                //stop the ringing
                audioSrc.Stop();
				audioSrc.clip = null;
				//stop calling this one...
				ringing = false;
				// Unsubscribes early, so later pauses no longer touch this audio source.
				if( AppManager.Instance ) {
					AppManager.Instance.OnGameTogglePaused -= TogglePause;
				}
            } 
        }
    }
	
	/// <summary>
	/// Each call flips play/pause, so it relies on the pause event arriving in pause/resume pairs;
	/// only a ring the pause caught playing plays again.
	/// </summary>
	void TogglePause() {
		if( audioSrc.isPlaying ) {
			audioSrc.Pause();	
			pausedByGame = true;
		} else if( pausedByGame ) {
			audioSrc.Play();
			pausedByGame = false;
		}
	}
	
	public void PickupPhone() {
		//stop that phone freakin' ringing son!
		audioSrc.Stop();
	}
    
    public void ToggleShader() {
        if (prettyShader) {
            glass.material.shader = Shader.Find("Transparent/Cutout/Diffuse");
            prettyShader = false;
        } else {
            glass.material.shader = Shader.Find("Transparent/Bumped Specular");
            prettyShader = true;
        }
    }
}
