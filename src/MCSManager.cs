/*
 * Turns maze nodes on and off by quadrant as the player moves, using the quadrant list and
 * quadrantPlayerIsIn kept by CSBase. Start disables every quadrant, then after two seconds enables
 * the quadrant named by quadrantPlayerIsIn. ChangeQuadrant switches off nodes of the quadrant it
 * is given. It then calls EnableAllMazeNodesExceptLeaves on the quadrant found from
 * quadrantPlayerIsIn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MCSManager : CSBase
{
	private static MCSManager instance;
	
	public static MCSManager Instance{get{ return instance; }}
	
	private MCSNode[] mazeNodes;
	
	
	void Awake()
	{
	    if (instance == null)
        {
            instance = this;
        }
		
		FindQuadrants(typeof (MCSQuadrantControl));
	} 
	
	void Start()
	{
		// Filled in Start, so SendNodesThisCommand needs Start to have run.
		mazeNodes = FindObjectsOfType(typeof(MCSNode)) as MCSNode[];
		
		//init to all off
		for (int i = 0; i < quadrants.Count; i++)
		{
			MCSQuadrantControl q = (MCSQuadrantControl) quadrants[i];
			q.DisableAll();
		}
		
		//after quadrants registered from intro
		StartCoroutine(TurnOnOutside());
	}
	
	private IEnumerator TurnOnOutside ()
	{
		yield return new WaitForSeconds(2);
		FindQuadrantAndDisplay(quadrantPlayerIsIn);
	}

	
	////////////
	//HOT SPOTS
	/////////////////
	
	
	public void ChangeQuadrant(string n) 
	{
		int idx = CheckQuadrant(n, typeof(MCSQuadrantControl));
		// A -1 from CheckQuadrant leaves every node as it is.
		if (idx == -1) return; 
		
		MCSQuadrantControl oldQ = (MCSQuadrantControl) quadrants[ReturnIdxOfMatchingQuadrant(quadrantPlayerIsIn, typeof(MCSQuadrantControl))];
        MCSQuadrantControl newQ = (MCSQuadrantControl) quadrants[idx];
		

		// A node of newQ goes off if any node of oldQ differs from it. With oldQ {A, B} and newQ
		// {B, C}, both B and C go off; with oldQ {B}, only C does.
		foreach (MCSNode oldR in oldQ.myNodes) {
			foreach (MCSNode newR in newQ.myNodes) {
		    	if (oldR != newR) newR.TurnOffAll();
			}
		}

		foreach (MCSNode oldR in oldQ.partnerQuadrantNodes) {
			foreach (MCSNode newR in newQ.partnerQuadrantNodes) {
		    	if (oldR != newR) newR.TurnOffAll();
			}
		}

		// Runs after both turn-off loops, so it comes after every switch-off above.
		oldQ.EnableAllMazeNodesExceptLeaves();
	}
	
	
	public Flags.NodeQuadrant ReturnNodesQuadrant(string nodename) 
	{
		
		// "_"[0] is the char '_'. The text before the first underscore picks the quadrant, so
		// "NNE_3" gives NorthNorthEast, a name with no underscore is matched whole, and an unknown
		// prefix gives None.
		string[] name = nodename.Split("_"[0]);
		if(name.Length > 0) nodename = name[0];

        Flags.NodeQuadrant nq = Flags.NodeQuadrant.None;
		
		switch (nodename)
		{
    		case "E":
    			nq = Flags.NodeQuadrant.East;
    			break;
    		
    		case "END":
    			nq = Flags.NodeQuadrant.End;
    			break;
    
    		case "NE":
    			nq = Flags.NodeQuadrant.NorthEast;
    			break;
    		
    		case "NNE":
    			nq = Flags.NodeQuadrant.NorthNorthEast;
    			break;
    		
    		case "NNW":
    			nq = Flags.NodeQuadrant.NorthNorthWest;
    			break;
    		
    		case "NW":
    			nq = Flags.NodeQuadrant.NorthWest;
    			break;
    		
    		case "SE":
    			nq = Flags.NodeQuadrant.SouthEast;
    			break;
    
    		case "SSE":
    			nq = Flags.NodeQuadrant.SoutSouthEast;
    			break;
    
    		case "SSW":
    			nq = Flags.NodeQuadrant.SoutSouthWest;
    			break;
    
    		case "START":
    			nq = Flags.NodeQuadrant.Start;
    			break;
    
    		case "SW":
    			nq = Flags.NodeQuadrant.SouthWest;
    			break;
    
    		case "WNW":
    			nq = Flags.NodeQuadrant.WestNorthWest;
    			break;
    		
    		case "WSW":
    			nq = Flags.NodeQuadrant.WestSouthWest;
    			break;
    		
    		default:
    			nq = Flags.NodeQuadrant.None; 
    			break;
    		}
    		
    		return nq;
	}	
	
	

	public void FindQuadrantAndDisplay(string q)
	{
		MCSQuadrantControl quad = (MCSQuadrantControl) FindNamedQuadrant(q, typeof(MCSQuadrantControl));
		quad.EnableAll();
	}
	
	
	/// <summary>
	/// AllOff turns every node off, CheckInQuadrant does nothing, and any other command turns every
	/// node on.
	/// </summary>
	private void SendNodesThisCommand(Flags.NodeCommand command) 
	{
	
		foreach (MCSNode node in mazeNodes)
		{
			switch (command)
			{
				case Flags.NodeCommand.AllOff:
					node.TurnOffAll();
					break;
					
				case Flags.NodeCommand.CheckInQuadrant:
					//no longer used
					break;
					
				default:
					node.TurnOnAll();
					break;
			}
		}
	}

}
