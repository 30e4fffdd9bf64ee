/*
 * Enables and disables rooms by quadrant as the player moves, using the quadrant tracking from
 * CSBase. Leaving a quadrant flagged onPlayerLeftTurnOff schedules its DisableAll three seconds
 * later. A ChangeQuadrant call within that time clears playerHasLeftTheArea, so the quadrant stays
 * on. The portal calls enable or disable the quadrant holding the named portal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OCSManager : CSBase
{
	private static OCSManager instance;
	
	public static OCSManager Instance{get{ return instance; }}
	
	public bool playerHasLeftTheArea = false;

	
	void Awake()
	{
	    if (instance == null)
        {
            instance = this;
        }
		
		FindQuadrants(typeof (OCSQuadrantControl));
	} 
	
	

	
	////////////
	//HOT SPOTS
	/////////////////
	
	
	public void LeftQuadrant(string n) 
	{
		int idx = ReturnIdxOfMatchingQuadrant(n, typeof (OCSQuadrantControl));
		if (idx == -1) return;
		
		OCSQuadrantControl q = (OCSQuadrantControl) quadrants[idx];
		
		if(q.onPlayerLeftTurnOff){
			// The timer is started by name, so this stop ends the one of an earlier leave.
			StopCoroutine("PlayerhasLeftAreaDisableAll");
			playerHasLeftTheArea = true;
			StartCoroutine("PlayerhasLeftAreaDisableAll", q);
		}
		
	}
	
	private IEnumerator PlayerhasLeftAreaDisableAll(OCSQuadrantControl quadrant){
		yield return new WaitForSeconds(3);
		// Checked after the wait, so the quadrant is turned off only when no ChangeQuadrant call
		// follows the leave within three seconds.
		if(playerHasLeftTheArea){
			playerHasLeftTheArea = false;
			quadrant.DisableAll();
		}
	}
	
	public void ChangeQuadrant(string n) 
	{
		int idx = CheckQuadrant(n, typeof (OCSQuadrantControl));
		// Cleared before the same-quadrant return too, so stepping back in keeps the quadrant shown.
		playerHasLeftTheArea = false;
		if (idx == -1) return;
		
		OCSQuadrantControl oldQ = (OCSQuadrantControl) quadrants[ReturnIdxOfMatchingQuadrant(quadrantPlayerIsIn, typeof(OCSQuadrantControl))];
		OCSQuadrantControl newQ = (OCSQuadrantControl) quadrants[idx];
		
		// Same rule as the maze: a room of newQ is disabled if any room of oldQ differs from it,
		// and oldQ is enabled after both loops.
		foreach (OCSRoomControl oldR in oldQ.roomsToControl) {
			foreach (OCSRoomControl newR in newQ.roomsToControl) {
				if (oldR != newR) newR.DisableAll();
			}
		}

		foreach (OCSQuadrantControl oldR in oldQ.partnerQuadrants) {
			foreach (OCSQuadrantControl newR in newQ.partnerQuadrants) {
				if (oldR != newR) newR.DisableAll();
			}
		}

		oldQ.EnableAll();
	}

    public void PortalOpen(string which)
    {
        OCSQuadrantControl q = (OCSQuadrantControl)quadrants[ReturnIdxOfPortalsQuadrant(which, typeof(OCSQuadrantControl))];
        q.EnableAll();
    }

    public void PortalClosed(string which)
    {
        OCSQuadrantControl q = (OCSQuadrantControl)quadrants[ReturnIdxOfPortalsQuadrant(which, typeof(OCSQuadrantControl))];
        q.DisableAll();
    }

}
