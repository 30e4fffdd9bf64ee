using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Quadrant trigger that hides or shows every room touching its own bounds or any partner's bounds.
/// </summary>
public class OCSQuadrantControl : MonoBehaviour {
	
	public List<OCSQuadrantControl> partnerQuadrants;
	public List<OCSRoomControl> roomsToControl;
    public GameObject[] portals;
    public bool onPlayerLeftTurnOff;
	
	// Use this for initialization
	void Awake () {
		//set as a trigger at all times
		collider.isTrigger = true;
		// Layer 2 is Ignore Raycast, so the trigger does not block interaction rays.
		gameObject.layer = 2;
		//populate the renderers that are in this quadrant
		//collider the size of the quadrant						
		OCSRoomControl[] rooms = FindObjectsOfType(typeof(OCSRoomControl)) as OCSRoomControl[];
		if( rooms.Length > 0 ) {
			roomsToControl = new List<OCSRoomControl>();
			//populate our renderers to be controlled
			foreach( OCSRoomControl room in rooms ) {
				//compare bounds
				if( collider.bounds.Intersects( room.gameObject.renderer.bounds ) ) {
					//check to see if the room in question has a special door for quadrant switching
					if( room.specialDoor != null ) {
						// Only rooms inside this quadrant's own bounds are pointed back at it by
						// name; rooms picked up through partners are not.
						room.directControlOfQuadrantName = gameObject.name;
					}
					//add it
					roomsToControl.Add(room);
				} else {
					//it doesnt jive with my bounds... but what about my freindly bros up above?
					foreach( OCSQuadrantControl partnerQuadrant in partnerQuadrants ) {
						// A room counts once even if several partners overlap it.
						if( partnerQuadrant.gameObject.collider.bounds.Intersects( room.gameObject.renderer.bounds ) ) {
							roomsToControl.Add(room);
							//just break out...
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Every quadrant starts hidden; something outside this class must call EnableAll.
	/// </summary>
	void Start() {
        //disver all my territory
        DisableAll();
	}
	
	public void DisableAll() {
		foreach( OCSRoomControl room in roomsToControl ) {
			room.DisableAll();	
		}
	}
	
	public void EnableAll() {
		foreach( OCSRoomControl room in roomsToControl ) {
			room.EnableAll();
		}
	}
	
	//for drawing purposes
	void OnDrawGizmosSelected() {
		Gizmos.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0.5f);
		Gizmos.DrawCube( collider.bounds.center, collider.bounds.size );
	
		if( partnerQuadrants.Count > 0 ) {
			Gizmos.color = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, 0.5f);
			foreach( OCSQuadrantControl partner in partnerQuadrants ) {
				Gizmos.DrawCube( partner.gameObject.collider.bounds.center, partner.gameObject.collider.bounds.size );	
			}
		}
	}
}
