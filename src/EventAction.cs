using UnityEngine;

/// <summary>
/// action performed when a connected object raises an event
/// </summary>
[System.Serializable]
public class EventAction
{
	/// <summary>
	/// Null means this action is never subscribed.
	/// </summary>
	public InGameEventsBase		objectThatHasEvent;
	public bool					repeatable;
	public bool					randomRotate;
	public Vector3				randomRotatesAllowed;
	public bool					randomPosition;
	public Vector3				randomPositionsAllowed;
	public bool					applyGravity;
	public bool					callBackAfterActionApplied;
	/// <summary>
	/// The default of 360 lets each allowed axis take any angle.
	/// </summary>
	public float				upperEulerLimit = 360f;
}
