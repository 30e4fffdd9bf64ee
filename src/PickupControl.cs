/*
 * Turns an object into a toy the player can carry. While it lies on the pickup layer with a
 * trigger collider, TryInteract passes it to PlayerManagerMk2.DoPickup. PickedUp strips its
 * physics, enables the owning orphan's ghost set and fires a one-time message. Drop places it on
 * the ground below the player. Its position and rotation are saved through SavedGamesManager. Two
 * seconds after Start they are read back from the entry named after the owning orphan.
 */
using UnityEngine;
using System.Collections;

public class PickupControl : vp_Interactable
{

	public Flags.Orphan pickupBelongsTo;
	public Flags.ToyType properToy;
	public GameObject sendMsgTo;
	public string msg;
	bool doneCalling = false;

	public LayerMask layerMask;
	public float yOffset;
	public Vector3 onGroundEulers;
	
	
	// Code ///////////////////////////////////////////////////////////////////
	
	public override void Awake()
	{
		// Any Rigidbody is removed, so a pickup never falls or moves under physics; it is only
		// placed by code.
		if(rigidbody)
			Destroy(rigidbody);
		gameObject.tag = "Pickup";
		// Layer 13 is the interactable pickup layer that Dropped also checks for.
		gameObject.layer = 13;
		collider.isTrigger = true;
	}
	
	protected override void Start()
	{
		base.Start();
		StartCoroutine(DelayLoadState());
	}
	
	IEnumerator DelayLoadState()
	{
		yield return new WaitForSeconds(2f);
		LoadSaveState();
	}
	
	public override bool TryInteract(vp_FPPlayerEventHandler player)
	{	
		// Interaction is refused while fullscreen is set, once the collider is disabled, or while
		// the player already holds any toy, so only one toy is held at a time.
		if(PlayerManagerMk2.Instance.fullscreen)
			return false;
		
		if(!collider.enabled)
			return false;
		
		if(PlayerManagerMk2.Instance.toyHeld != Flags.ToyType.None)
			return false;
			
		PlayerManagerMk2.Instance.DoPickup(gameObject, properToy);
		
		return true;
	}
		
	public void PickedUp()
	{
		Destroy(collider);
		
		if(rigidbody)
			Destroy(rigidbody);
		
		// Layer 20 takes the carried toy off pickup layer 13.
		gameObject.layer = 20;
		
		// The comparison with MAX limits the ghost-set call to real orphan values.
		if(OrphanManager.Instance && pickupBelongsTo < Flags.Orphan.MAX)
			OrphanManager.Instance.EnableGhostSet(pickupBelongsTo);
	
		CallOnOtherObj();
	}
	
	void LoadSaveState()
	{
		if(!SavedGamesManager.Instance)
			return;
		if(SavedGamesManager.Instance.previousGameState == null )
			return;
		
		// With no saved entry under this orphan's name, the toy keeps its scene placement.
		if(SavedGamesManager.Instance.previousGameState[pickupBelongsTo.ToString()] != null)
		{
			if(AppManager.Instance && AppManager.Instance.RESET_KEY_TOY == true)
				return;
			
			
			
			// If the player already holds this toy, the saved ground position is not applied to
			// it.
			if(PlayerManagerMk2.Instance.toyHeld != properToy)
			{
				float px = SavedGamesManager.Instance.previousGameState[pickupBelongsTo.ToString()]["px"].AsFloat;
				float py = SavedGamesManager.Instance.previousGameState[pickupBelongsTo.ToString()]["py"].AsFloat;
				float pz = SavedGamesManager.Instance.previousGameState[pickupBelongsTo.ToString()]["pz"].AsFloat;
				
				float ex = SavedGamesManager.Instance.previousGameState[pickupBelongsTo.ToString()]["ex"].AsFloat;
				float ey = SavedGamesManager.Instance.previousGameState[pickupBelongsTo.ToString()]["ey"].AsFloat;
				float ez = SavedGamesManager.Instance.previousGameState[pickupBelongsTo.ToString()]["ez"].AsFloat;
				
				
				Vector3 pos = new Vector3(px, py, pz);
				// A zero position counts as nothing stored, so a toy is never moved to the world
				// origin. Either way, the current placement is saved again.
				if(pos != Vector3.zero)
				{
					transform.position = pos;
					transform.localEulerAngles = new Vector3(ex, ey, ez);
				}
				
				SaveState();
			}
			
		}


	}
	
	public override void SaveState()
	{
		if(!SavedGamesManager.Instance)
			return;
		SavedGamesManager.Instance.SaveToyState(properToy, transform.position, transform.eulerAngles, pickupBelongsTo);
	}
	
	public void CallOnOtherObj()
	{
		if(!sendMsgTo)
			return;
		// doneCalling makes this a one-shot: picking the toy up again sends no second message.
		if(doneCalling)
			return;
		
		sendMsgTo.SendMessage(msg, SendMessageOptions.DontRequireReceiver);
		doneCalling = true;
	}

	public void Drop()
	{
		Dropped();
	}


	void Dropped()
	{
		if(properToy == Flags.ToyType.KeyToMaze)
		{
			// The maze key gives up its pickup behaviour when dropped, instead of being placed on
			// the ground.
			Destroy(this);
		}
		else
		{
			transform.parent = null;
			
			// The BoxCollider replaces the collider that PickedUp destroyed. It is set as a
			// trigger on layer 13 so the toy can be picked up again.
			gameObject.AddComponent<BoxCollider>();
			
			collider.isTrigger = true;
			gameObject.layer = 13;
			
			if(OrphanManager.Instance && pickupBelongsTo < Flags.Orphan.MAX)
				OrphanManager.Instance.DisableGhostSet(pickupBelongsTo);
			
			
			RaycastHit hit;
			// The ray starts at the player and reaches only 1 unit down. If nothing on layerMask
			// is hit, the toy is left unparented where it is, and is neither saved nor reported.
			if(Physics.Raycast( PlayerManagerMk2.Instance.gameObject.transform.position, -Vector3.up, out hit, 1.0f , layerMask ) )
			{
				Vector3 randDir = Vector3.zero;
				// Landing on another pickup adds a random horizontal offset of up to 1 unit per
				// axis, so toys do not stack exactly.
				if(hit.transform.gameObject.layer == 13)	// Interactable Pickup layer
					randDir = Random.insideUnitSphere;
				
				// Only the x and z of the offset are used. Example: hit (5, 0, 3), randDir (0.3,
				// -0.2, -0.5), yOffset 0.1 gives (5.3, 0.1, 2.5).
				transform.position = new Vector3(hit.point.x + randDir.x, hit.point.y + yOffset, hit.point.z + randDir.z);
				transform.localEulerAngles = onGroundEulers;
				SaveState();
				
				if(GameStateManager.Instance)
					GameStateManager.Instance.DoToyDropped(properToy, pickupBelongsTo);
			}
		}
		
	}
	
}
