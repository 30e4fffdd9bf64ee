using UnityEngine;

/// <summary>
/// Maze pieces are direct children and their leaves are grandchildren whose names contain "LEAVES".
/// </summary>
public class MazeControl : MonoBehaviour {
	
	public Transform[] leavesOnTest;
	public bool turnOffAllLeaves = true;
	// Use this for initialization
	void Awake () {
		if( turnOffAllLeaves ) {
			TurnOffAllLeavesNow();
		}
		//make sure our renderers don't cast shadows, but receive them
		foreach( Transform child in transform ) {
			// Every direct child must have a renderer; only grandchildren are null-checked.
			child.renderer.castShadows = false;
			child.renderer.receiveShadows = true;
			foreach( Transform grandchild in child ) {
				if( grandchild.renderer != null ) {
					grandchild.renderer.castShadows = false;
					grandchild.renderer.receiveShadows = false;
				}
			}
		}
	}
	
	void Start() {
		//for testing purposes - turn on leaves on the nodes given
		if( leavesOnTest.Length > 0 ) {
			// Test switch: these nodes' leaves are turned back on after Awake hid them all.
			foreach( Transform node in leavesOnTest ) {
				foreach( Transform leave in node ) {
					if( leave.name.Contains("LEAVES") ) {
						//turn on renderer
						leave.renderer.enabled = true;
					}
				}
			}
		}
	}
	
	public void TurnOffAllLeavesNow() {
		foreach( Transform node in transform ) {
			foreach( Transform leave in node ) {
				if( leave.name.Contains("LEAVES") ) {
					//turn off renderer
					leave.renderer.enabled = false;
				}
			}
		}
	}
}
