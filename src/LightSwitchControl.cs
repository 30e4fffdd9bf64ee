using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class LightSwitchControl : DoorBase {
	
	public AudioClip switchSndFx;
	public Vector3 switchOn = new Vector3(0,180,0);
	public Vector3 switchOff = new Vector3(0,0,-180);
	public bool startWithSwitchOff = true;
	private bool switchIsOff = true;
	
	// Use this for initialization
	protected override void Start () {
		// Base setup runs first; only the switch angle and state are set here.
		base.Start();
		if( startWithSwitchOff ) {
			transform.localEulerAngles = switchOff;
			switchIsOff = true;
		} else {
			switchIsOff = false;
		}
		//ensure we have an audiosource
		if( transform.audio == null ) {
			gameObject.AddComponent<AudioSource>();
			transform.audio.playOnAwake = false;	
		}
	}
	
	/// <summary>
	/// The player's interact flips the switch rather than swinging it like a door.
	/// </summary>
	public override bool TryInteract(vp_FPPlayerEventHandler player) {
		SwitchSwitch();
		return true;
	}
	
	/// <summary>
	/// Toggles between the two preset angles and plays the click each time, so repeated presses
	/// alternate on/off.
	/// </summary>
	public void SwitchSwitch() {
		//play sound fx
        AudioManager.Instance.PlaySoundFx(switchSndFx, audio);
		if( switchIsOff ) {
			transform.localEulerAngles = switchOn;
			switchIsOff = false;
		} else {
			transform.localEulerAngles = switchOff;
			switchIsOff = true;
		}
	}
}
