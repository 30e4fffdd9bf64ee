/*
 * Holds one inspector-assigned audio clip for a portrait, with no behaviour.
 */
using UnityEngine;

public class PortraitAudio : MonoBehaviour {
	
	public AudioClip portraitSnd;
	
}
