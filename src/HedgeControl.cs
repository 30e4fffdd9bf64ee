/*
 * On a collision, it plays the hedge clip at the first contact point unless a sound effect is
 * already playing.
 */
using UnityEngine;

public class HedgeControl : MonoBehaviour
{
	public AudioClip hedgeMoving;

	void OnCollisionEnter(Collision collision)
	{
		ContactPoint contact = collision.contacts[0];
		Vector3 pos = contact.point;
		
		if (!SndFxManager.Instance.SndFxIsPlaying())
		{
			SndFxManager.Instance.SendToPositionAndPlayClip(pos, hedgeMoving);
		}
	}
}
