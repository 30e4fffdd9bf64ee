/*
 * Acts as a limb trigger. When an object tagged Player enters, it plays sndFx at the limb and
 * reports the touch to HuntsmanManager, each only if that manager exists. In the editor, gizmos
 * draw its collider bounds in half-transparent red.
 */
using UnityEngine;

public class ProstheticCollisionControl : MonoBehaviour {
	
	public AudioClip sndFx;
	
	// Code ///////////////////////////////////////////////////////////////////
	
	void OnTriggerEnter(Collider cinfo)
	{
		if(cinfo.tag == "Player")
		{
			if(SndFxManager.Instance)
				SndFxManager.Instance.SendToPositionAndPlayClip(transform.position, sndFx);
			
			if(HuntsmanManager.Instance)
				HuntsmanManager.Instance.PlayerTouchedLimb();
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(Color.red.r,Color.red.g,Color.red.b,0.5f);
        Gizmos.DrawCube(collider.bounds.center, collider.bounds.size);
	}
}
