using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rooms collect their renderers lazily, on the first DisableAll or EnableAll call.
/// </summary>
public class OCSRoomControl : MonoBehaviour {
	
	public DoorBase specialDoor;
	public string directControlOfQuadrantName;
	public List<Renderer> roomsRenderers;
	
	void Setup () {
		//get all renderers in my bid (and new special door)
		roomsRenderers = new List<Renderer>();
		//populate our renderers to be controlled
		//turn on/off setup
		OCSManager.Instance.FindRenderers(transform, roomsRenderers);
		//do doors...
		DoorBase[] doors = FindObjectsOfType(typeof(DoorBase)) as DoorBase[];
		foreach( DoorBase door in doors ) {
			if( door.gameObject.renderer != null ) {
				//compare bounds
				if( collider.bounds.Intersects( door.gameObject.renderer.bounds ) ) {
					//add it
					roomsRenderers.Add(door.gameObject.renderer);
				}
			}
		}
		//if we are on the receiving end of a special door, add that too
		//special door test...
		if( specialDoor != null ) {
			//iterate through door's list and check to see if this setup is the reverse of bidness
			bool isReversed = false;
			// If the special door already sits inside this room's bounds it is not added a second
			// time.
			foreach( Renderer room in roomsRenderers ) {
				if( room == specialDoor.gameObject.renderer ) {
					isReversed = true;
				}
			}
			if( !isReversed ) {
				roomsRenderers.Add(specialDoor.gameObject.renderer);
			}
			//subscribe to special door about to open event
			specialDoor.DoorToOpenEvent += new DoorBase.DoorEventHandler(SpecialDoorAboutToOpen);
			specialDoor.DoorClosedEvent += new DoorBase.DoorEventHandler(SpecialDoorClosed);
		}
	}
	
	public void DisableAll() {
		if( roomsRenderers.Count == 0 ) {
			Setup();	
		}
		foreach( Renderer room in roomsRenderers ) {
			//except the external doors!
			if( room.tag == "ExternalDoor" ) {
				continue;
			}
			room.enabled = false;
		}
	}
	
	public void EnableAll() {
		if( roomsRenderers.Count == 0 ) {
			Setup();	
		}
		foreach( Renderer room in roomsRenderers ) {
			room.enabled = true;
		}
	}
	
	public void SpecialDoorAboutToOpen() {
		//change to  my partner quadrant...
		OCSManager.Instance.ChangeQuadrant( directControlOfQuadrantName );
	}
	
	public void SpecialDoorClosed() {
	}
	
	//for drawing purposes
	void OnDrawGizmosSelected() {
		Gizmos.color = new Color(Color.blue.r, Color.blue.g, Color.blue.b, 0.5f);
		Gizmos.DrawCube( collider.bounds.center, collider.bounds.size );
	}
}
