/*
 * Acts as one waypoint in a chain for the object tagged Huntsman. When that object enters the
 * trigger, the node sends it WayPointReached with itself as the argument. DoPassingNodeAction can
 * swap a left turn for a right turn, or a right for a left. In the editor, gizmos draw a line to
 * nextNodeInPath: red until a flip has happened, yellow after.
 */
using UnityEngine;

public class HuntsmanPathNode : MonoBehaviour {
	
	public Flags.PathNodeAction pathNodeAction;
	public Transform nextNodeInPath;
	public GameObject removeMe;
	public bool flipIfTurningNodeOnPassing = false;
	
	bool passed = false;
	
	// Code ///////////////////////////////////////////////////////////////////
	
	void Awake()
	{
		// The removeMe object is destroyed as soon as this node wakes, so it never appears at
		// runtime.
		Destroy(removeMe);
	}
	
	public void DoPassingNodeAction()
	{
		// Each call flips the turn again, so successive passes alternate between left and right.
		// Actions other than the two turns are left as they are, but passed is still set.
		if(flipIfTurningNodeOnPassing)
		{
			switch(pathNodeAction)
			{
				case Flags.PathNodeAction.LeftTurn:
					pathNodeAction = Flags.PathNodeAction.RightTurn;
					break;
				case Flags.PathNodeAction.RightTurn:
					pathNodeAction = Flags.PathNodeAction.LeftTurn;
					break;
			}
			passed = true;
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
        if(other.gameObject.tag == "Huntsman")
		{
			// DontRequireReceiver means a Huntsman without a WayPointReached method is ignored
			// rather than logging an error.
			other.SendMessage("WayPointReached", this, SendMessageOptions.DontRequireReceiver);
		}
    }
	
	void OnDrawGizmos()
	{
		if(nextNodeInPath)
		{
			if(passed)
				Gizmos.color = Color.yellow;
			else
				Gizmos.color = Color.red;
			
			Gizmos.DrawLine(transform.position, nextNodeInPath.position);
		}
	}
	
	
	
}
