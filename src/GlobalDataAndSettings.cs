/*
 * Holds inspector-assigned audio clips for door open, close, slam and lock states and for light
 * switching, with no behaviour of its own.
 */
using UnityEngine;

public class GlobalDataAndSettings : MonoBehaviour {
	
	public AudioClip OpeningDoorSnd;
	public AudioClip ClosingeDoorSnd;
	public AudioClip ClosedDoorSnd;
	public AudioClip SlammingDoorSnd;
	public AudioClip LockedDoorSnd;
	
	public AudioClip LightSwitchSnd;
	
	public AudioClip LightOnSnd;
	
	// Code ///////////////////////////////////////////////////////////////////

}
