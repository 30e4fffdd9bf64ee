/*
 * A door whose open and close times equal the lengths of its entrance sound clips, or one second
 * when there is no sound manager. Opening can also start a timed auto-close, and a finished
 * opening tells the huntsman manager.
 */
using UnityEngine;
using System.Collections;

public class EntranceDoorControl : DoorBase
{
	public bool autoClose = true;
	public float autoCloseDelay = 180.0f;

	protected override void SetOpenSpeedOfDoor()
	{
		if (SndFxManager.Instance)
		{
			openInSeconds = SndFxManager.Instance.EntranceOpenSnd.length;
		}
		else
		{
			openInSeconds = 1.0f;		
		}
	}

	protected override void SetCloseSpeedOfDoor()
	{
		if (SndFxManager.Instance)
		{
			closeInSeconds = SndFxManager.Instance.EntranceCloseSnd.length;
		}
		else
		{
			closeInSeconds = 1.0f;		
		}
	}

	protected override void PlayOpenSound()
	{
		//play door sound
		if (SndFxManager.Instance)
		{
			SndFxManager.Instance.SendToPositionAndPlayClip(transform.position, SndFxManager.Instance.EntranceOpenSnd);
		}

		//start the auto close delay (by name, so the stop ends an earlier one)
		StopCoroutine ("DelayToAutoClose");
		// The wait is started by name so the stop above can end it. With the default 180-second
		// delay, a door opened twice closes 180 seconds after the second opening.
		if (autoClose)
			StartCoroutine ("DelayToAutoClose");
	}

	protected override void PlayCloseSound()
	{
		//play door sound
		if (SndFxManager.Instance)
		{
			SndFxManager.Instance.SendToPositionAndPlayClip(transform.position, SndFxManager.Instance.EntranceCloseSnd);
		}
	}

	IEnumerator DelayToAutoClose()
	{
		// After the wait, it closes through the base CloseDoor, passing true.
		yield return new WaitForSeconds(autoCloseDelay);

		//close the door
		CloseDoor(true);
	}


	protected override void OpenedDoorCallback()
	{
		// Runs the base callback first, then notifies the huntsman manager.
		base.OpenedDoorCallback();

		Debug.Log("Tell Huntsman Player is going back into house!");
		HuntsmanManager.Instance.PlayerEnteringExitingHouse();
	}
}
