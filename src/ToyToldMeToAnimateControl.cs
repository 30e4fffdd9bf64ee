using UnityEngine;
using System.Collections;

public class ToyToldMeToAnimateControl : SaveBase {

	public Animator anim;
	public AudioClip sndFx;
	
	int gagPlayedCount = 0;
	public int howManyTimesToPlayGag = 1;
	
	// Code ///////////////////////////////////////////////////////////////////
	
	public void AnimateNow()
	{
		if(done)
			return;
		
		// The gag plays howManyTimesToPlayGag times. With 1, the first call plays and counts,
		// and the second only sets done and disables the Animator.
		if(gagPlayedCount >= howManyTimesToPlayGag)
		{
			done = true;
			SaveState();
			
			anim.enabled = false;
			return;
		}
		else
		{
			gagPlayedCount++;
		}
	
		
		if(SndFxManager.Instance)
			SndFxManager.Instance.SendToPositionAndPlayClip(transform.position, sndFx);
		
			
		anim.SetBool("DoGag", true);
		

		StartCoroutine(ResetFlag());
	}
	
	IEnumerator ResetFlag()
	{
		// DoGag stays true for 0.1 s, so the Animator sees a short pulse.
		yield return new WaitForSeconds(0.1f);
		
		anim.SetBool("DoGag", false);
	}
}
