/*
 * Each interaction plays a sound and pulses the animator's "DoGag" flag, up to
 * howManyTimesToPlayGag times; the interaction after that stops the animator and refuses all later
 * ones.
 */
using UnityEngine;
using System.Collections;

/// <summary>
///animated gag control
/// </summary>
public class AnimatedGagControl : vp_Interactable
{
	public Animator		anim;
	public AudioClip	sndFx;
	public bool			gagDone;

	public int			howManyTimesToPlayGag = 1;
	int					gagPlayedCount;

	/// <summary>
	/// when the player presses 'E' this is called
	/// </summary>
	public override bool TryInteract( vp_FPPlayerEventHandler player )
	{
		if ( gagDone == true )
			return false;

		// The count is checked before it is raised, so with the default of 1 the second press ends
		// the gag.
		if ( gagPlayedCount >= howManyTimesToPlayGag )
		{
			gagDone = true;
			anim.enabled = false;

			return false;
		}

		gagPlayedCount++;

		if ( SndFxManager.Instance )
			SndFxManager.Instance.SendToPositionAndPlayClip( transform.position, sndFx );

		anim.SetBool( "DoGag", true );

		StartCoroutine( ResetFlag() );

		return true;
	}

	IEnumerator ResetFlag()
	{
		// Clearing the flag after 0.1 seconds lets a later press raise it again.
		yield return new WaitForSeconds( 0.1f );
		
		anim.SetBool( "DoGag", false );
	}
}
