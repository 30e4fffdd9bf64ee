/*
 * On the first interaction, it sends the chosen gravity or audio messages to the target, marks
 * itself done and saves. It then destroys the listed objects after the delay.
 */
using UnityEngine;
using System.Collections;

public class GhostActionControl : vp_Interactable
{
	public Flags.Orphan orphan;
	public GameObject objectGhostToActionOn;
	public bool actionGavity;
	public bool actionAudio;
	public GameObject[] objectsToCleanUpAfterAction;
	public JingleBallControl jbc;
	public float delayBeforeDestroy = 2.0f;

	public override bool TryInteract(vp_FPPlayerEventHandler player)
	{
		// Once done, later interactions only broadcast CleanUp to this object and its children,
		// and they return false.
		if (done)
		{
			BroadcastMessage("CleanUp");
			return false;
		}
		else
		{
			if (actionGavity)
			{
				objectGhostToActionOn.SendMessage("TurnOnGravity");
			}
			
			if (actionAudio)
			{
				objectGhostToActionOn.SendMessage("PlayAudio");
			}
			
			done = true;
			SaveState();
			
			StartCoroutine( DelayCleanUp() );

			return true;	
		}
	}
	
	IEnumerator DelayCleanUp()
	{
		yield return new WaitForSeconds(delayBeforeDestroy);
		CleanUp();
	}
	
	void CleanUp()
	{
		foreach (GameObject go in objectsToCleanUpAfterAction)
		{
			Destroy(go);
		}
	}
	

}
