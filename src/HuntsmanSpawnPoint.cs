/*
 * Marks a Huntsman spawn point and records its world position on Awake. Its ChangeToNode coroutine
 * waits four seconds. Then, if changeActionAfterSpawn is set, it turns the spawn point into a
 * HuntsmanPathNode on the same object, with the configured action and firstNodeInPath as the next
 * node. In the editor, a green gizmo line shows the link to the first node.
 */
using UnityEngine;
using System.Collections;

public class HuntsmanSpawnPoint : MonoBehaviour {
	
	public Flags.PathNodeAction spawnPointAction;
	
	public Vector3 spawnPointPosition;
	public Transform firstNodeInPath;
	public GameObject removeMe;
	
	public bool changeActionAfterSpawn = false;
	public Flags.PathNodeAction pathNodeAction;
	
	
	// Code ///////////////////////////////////////////////////////////////////
	
	void Awake()
	{
		Destroy(removeMe);
		// Any spawnPointPosition typed into the inspector is overwritten by the transform's
		// position here.
		spawnPointPosition = transform.position;
	}

	// Allows time for spawning, then start movement
	public IEnumerator ChangeToNode()
	{
		// ChangeToNode has to be run through StartCoroutine by its caller; a plain call does
		// nothing.
		yield return new WaitForSeconds(4f);
		
		if(changeActionAfterSpawn)
		{
			HuntsmanPathNode hpn = gameObject.AddComponent(typeof(HuntsmanPathNode)) as HuntsmanPathNode;
			hpn.pathNodeAction = pathNodeAction;
			hpn.nextNodeInPath = firstNodeInPath;
			// The object's collider is enabled so that the new node's OnTriggerEnter can fire when
			// the Huntsman arrives.
			collider.enabled = true;
			
			// Remove this one after it's been called
			Destroy(this);
		}
	}
	
	void OnDrawGizmos()
	{
		if(firstNodeInPath)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position, firstNodeInPath.position);
		}
	}
	
	void DoAction()
	{
		// Without a HuntsmanManager instance, DoAction does nothing.
		if(!HuntsmanManager.Instance)
			return;
		
		HuntsmanManager.Instance.PlayerHasSurprisedHuntsman();
	}
}
