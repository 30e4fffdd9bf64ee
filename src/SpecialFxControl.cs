/*
 * StartShow waits nine seconds, switches on every assigned particle emitter, then destroys the
 * whole GameObject three seconds later. StopEmitting instead turns emission off and destroys the
 * object after three seconds.
 */
using UnityEngine;
using System.Collections;

public class SpecialFxControl : MonoBehaviour {
	
	// Inspector
	public ParticleEmitter[] emitters;
	
	// Code ///////////////////////////////////////////////////////////////////
	
	public void StartShow()
	{
		StartCoroutine(DelayUntilParticles());
	}
	
	IEnumerator DelayUntilParticles()
	{
		yield return new WaitForSeconds(9f);
		
		foreach(ParticleEmitter emiter in emitters)
			emiter.emit = true;
		
		yield return new WaitForSeconds(3f);
		
		// Destroying the GameObject removes the emitters with it.
		Destroy(gameObject);
	}
	
	void StopEmitting()
	{
		foreach(ParticleEmitter emiter in emitters)
			emiter.emit = false;
		
		StartCoroutine(CleanUp() );
	}
	
	IEnumerator CleanUp()
	{
		yield return new WaitForSeconds(3f);
		
		Destroy(gameObject);
	}
}
