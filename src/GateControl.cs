/*
 * A gate whose open and close times equal the lengths of the gate sound clips, which play at the
 * gate's position. It needs the sound manager instance to exist.
 */
using UnityEngine;

public class GateControl : DoorBase
{
	protected override void SetOpenSpeedOfDoor()
	{
		openInSeconds = SndFxManager.Instance.GateOpenSnd.length;
	}
	
	protected override void SetCloseSpeedOfDoor()
	{
		closeInSeconds = SndFxManager.Instance.GateCloseSnd.length;
	}
	
	protected override void PlayOpenSound()
	{
		//play gate sound
		SndFxManager.Instance.SendToPositionAndPlayClip(transform.position, SndFxManager.Instance.GateOpenSnd);
	}
	
	protected override void PlayCloseSound()
	{
		//play gate sound
		SndFxManager.Instance.SendToPositionAndPlayClip(transform.position, SndFxManager.Instance.GateCloseSnd);
	}
}
