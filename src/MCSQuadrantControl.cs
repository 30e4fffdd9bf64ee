using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Groups the MCSNodes whose renderer bounds touch this quadrant's collider, plus the nodes of its
/// partner quadrants.
/// </summary>
public class MCSQuadrantControl : MonoBehaviour {
	
	public List<MCSNode> myNodes;
	public List<MCSNode> partnerQuadrantNodes;
	public List<MCSQuadrantControl> partnerQuadrants;
	// Use this for initialization
	void Awake () {
		//populate the nodes that are in this quadrant
		//collider the size of the quadrant						
		MCSNode[] quadNodes = FindObjectsOfType(typeof(MCSNode)) as MCSNode[];
		// If no MCSNode exists in the scene, myNodes keeps its serialized value and is not
		// rebuilt.
		if( quadNodes.Length > 0 ) {
			myNodes = new List<MCSNode>();
			//populate our nodes to be controlled
			foreach( MCSNode curNode in quadNodes ) {
				//compare bounds
				if( collider.bounds.Intersects( curNode.gameObject.renderer.bounds ) ) {
					//add it
					myNodes.Add(curNode);
				}
			}
		}
	}
	
	/// <summary>
	/// Runs after every quadrant's Awake, so each partner's myNodes is already filled when it is
	/// read here.
	/// </summary>
	void Start () {
		//create the partner nodes list...
		partnerQuadrantNodes = new List<MCSNode>();
		//compile ALL the babies
		foreach( MCSQuadrantControl partners in partnerQuadrants ) {
			for( int i = 0; i < partners.myNodes.Count; i++ ) {
				partnerQuadrantNodes.Add( partners.myNodes[i] );
			}
		}
		//but then pull out any that are in my nodes
		//(because we don't want to fuck the room up you porr...)
		foreach( MCSNode node in myNodes ) {
			// Nodes are matched by name, not by reference. After a RemoveAt the next entry shifts
			// into index n, so n steps back to check it too.
			for( int n = 0; n < partnerQuadrantNodes.Count; n++ ) {
				if( node.name == partnerQuadrantNodes[n].name ) {
					partnerQuadrantNodes.RemoveAt(n);	
					n--;
				}
			}
		}
	}
	
	public void DisableAll() {
		foreach( MCSNode node in myNodes ) {
			node.TurnOffAll();
		}
		//if we're switching to an MCS (maze), then we want to disable the nodes of the partner room too...
		foreach( MCSNode pNode in partnerQuadrantNodes ) {
			pNode.TurnOffAll();
		}
	}
	
	public void DisablePartnerNodeLeaves() {
		//just handle the partners leaves (for the maze)
		foreach( MCSNode pNode in partnerQuadrantNodes ) {
			pNode.TurnOffAll();
		}
	}
	
	public void EnableAll() {
		foreach( MCSNode node in myNodes ) {
			node.TurnOnAll();
		}
		//if we're switching to an MCS (maze), then we want to ENABLE the nodes of the partner room...
		foreach( MCSNode pNode in partnerQuadrantNodes ) {
			pNode.TurnOnAll();
		}
	}
	
	/// <summary>
	/// Turns everything on first, then switches the partner nodes off again, so those partner nodes
	/// end up off.
	/// </summary>
	public void EnableAllMazeNodesExceptLeaves() {
		foreach( MCSNode node in myNodes ) {
			node.TurnOnAll();
		}
		//if we're switching to an MCS (maze), then we want to ENABLE the nodes of the partner room...
		foreach( MCSNode pNode in partnerQuadrantNodes ) {
			pNode.TurnOnAll();
		}
		//now that we've turned EVERYTHING on, just go on turn off the partner room's LEAVES....
		DisablePartnerNodeLeaves();
	}
	
	//for drawing purposes
	void OnDrawGizmosSelected() {
		if( collider ) {
			Gizmos.color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.5f);
			Gizmos.DrawCube( collider.bounds.center, collider.bounds.size );
		}
		
		if( partnerQuadrants.Count > 0 ) {
			Gizmos.color = Color.yellow;
			foreach( MCSQuadrantControl partner in partnerQuadrants ) {
				Gizmos.DrawWireCube( partner.gameObject.collider.bounds.center, partner.gameObject.collider.bounds.size );	
			}
		}
	}
}
