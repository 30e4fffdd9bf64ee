using UnityEngine;

/// <summary>
/// in game events base
/// </summary>
public class InGameEventsBase : SaveBase
{
	public EventAction				onStartAction;
	public EventAction				onFinishAction;

	// making use of deleagtes here because they can be used in an array
	// unlike the easier direct call events!
	public delegate void EventHandler( GameObject e );
	public event EventHandler		StartEvent;
	public event EventHandler		FinishEvent;

	/// <summary>
	/// listen for event calls from other objects this object is connected to
	/// unity events aren't available directly in C# as variables
	/// </summary>
	public override void Awake()
	{
		// Saved state is loaded first, then this object subscribes to the linked objects' events.
		base.Awake();

		if ( onStartAction.objectThatHasEvent != null )
			onStartAction.objectThatHasEvent.StartEvent += HandleStartEvent;

		if ( onFinishAction.objectThatHasEvent != null )
			onFinishAction.objectThatHasEvent.FinishEvent += HandleFinishEvent;
	}

	/// <summary>
	/// register object event is new start event
	/// </summary>
	public virtual void OnStartEvent()
	{
		if ( StartEvent != null )
			StartEvent( gameObject );
	}

	/// <summary>
	/// register object event is new finish event
	/// </summary>
	public virtual void OnFinishEvent()
	{
		if ( FinishEvent != null )
			FinishEvent( gameObject );
	}

	/// <summary>
	/// object event to listen for from other objects that this object is connected to
	/// this is a start event from other object
	/// </summary>
	public virtual void HandleStartEvent( GameObject e )
	{
		// A one-shot link unsubscribes before acting, so it runs once per session. Removing the
		// handler during the raise is fine because the invocation list is already fixed.
		if ( onStartAction.repeatable == false )
			onStartAction.objectThatHasEvent.StartEvent -= HandleStartEvent;

		PerformAction( onStartAction );
	}

	/// <summary>
	/// object event to listen for from other objects that this object is connected to
	/// this is a finish event from other object
	/// </summary>
	public virtual void HandleFinishEvent( GameObject e )
	{
		if ( onFinishAction.repeatable == false )
			onFinishAction.objectThatHasEvent.FinishEvent -= HandleFinishEvent;

		PerformAction( onFinishAction );
	}

	/// <summary>
	/// this call from here
	/// </summary>
	public virtual void StartCallback()
	{
	}

	/// <summary>
	/// this call from here
	/// </summary>
	public virtual void FinishCallback()
	{
	}

	/// <summary>
	/// perform requested action from here
	/// </summary>
	public virtual void PerformAction( EventAction ea )
	{
		//
		// would be fun to have an odd random rotate here
		//

		if ( ea.randomRotate )
		{
			// Each axis draws from 0 to upperEulerLimit and is then scaled by the mask. A mask of
			// (0,1,0) with limit 360 gives a random yaw only.
			Vector3     newRotate = new Vector3( Random.Range( 0, ea.upperEulerLimit ),
												 Random.Range( 0, ea.upperEulerLimit ),
												 Random.Range( 0, ea.upperEulerLimit ) );

			newRotate.x *= ea.randomRotatesAllowed.x;
			newRotate.y *= ea.randomRotatesAllowed.y;
			newRotate.z *= ea.randomRotatesAllowed.z;

			// This replaces the whole local rotation rather than adding to it.
			transform.localEulerAngles = newRotate;
		}
		
		//
		// or maybe one that has applied gravity
		//
		
		if ( ea.applyGravity && rigidbody )
			rigidbody.useGravity = true;
	}

	//
	// debug ( not used in build )
	//

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.blue;

		if ( onStartAction.objectThatHasEvent != null )
			Gizmos.DrawLine( transform.position, onStartAction.objectThatHasEvent.gameObject.transform.position );

		Gizmos.color = Color.magenta;

		if ( onFinishAction.objectThatHasEvent != null )
		{
			// The finish line is drawn half a unit higher so it stays visible when both links
			// point at the same object.
			Vector3	v = new Vector3(
										transform.position.x,
										transform.position.y + .5f,
										transform.position.z
									);

			Gizmos.DrawLine( v, onFinishAction.objectThatHasEvent.gameObject.transform.position );
		}
	}
}
