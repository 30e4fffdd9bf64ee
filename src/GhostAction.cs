/*
 * Offers two callable actions: playing the attached audio, and turning on rigidbody gravity with
 * an optional push from theForce.
 */
using UnityEngine;

public class GhostAction : MonoBehaviour {
	
	public bool		addForce;
	public Vector3	theForce;

	public virtual void PlayAudio () {
		if(audio)
		{
			audio.Play();
		}

	
	}
	
	public void TurnOnGravity()
	{
		if(rigidbody)
		{
			rigidbody.useGravity = true;
			if(addForce)
			{
				rigidbody.AddForce(theForce);
			}
		}
	}
	
}
