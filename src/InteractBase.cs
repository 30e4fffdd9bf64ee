using UnityEngine;

/// <summary>
/// interact base
/// </summary>
public class InteractBase : InGameEventsBase
{
	public iTween.EaseType		easeType;
	[HideInInspector]public Vector3				currentPositionState;
	[HideInInspector]public Vector3				currentEulerState;
	public float				openInSeconds = 1f;
	public float				closeInSeconds = 0.5f;

	/// <summary>
	/// Handle initial state
	/// </summary>
	public override void Awake()
	{
		base.Awake();

		// Captured in Awake, which Unity runs before the first OnEnable, so the first enable
		// restores the same pose.
		currentPositionState = transform.localPosition;
		currentEulerState = transform.localEulerAngles;
	}

	/// <summary>
	/// restore state when enabled
	/// </summary>
	public virtual void OnEnable()
	{
		// Subclasses must update currentEulerState or currentPositionState for a changed pose to
		// survive a disable.
		transform.localPosition = currentPositionState;
		transform.localEulerAngles = currentEulerState;
	}

	/// <summary>
	/// interact on
	/// </summary>
	public virtual void Interact()
	{
		OnStartEvent();
	}

	/// <summary>
	/// interact off
	/// </summary>
	public virtual void InteractOff()
	{
		OnFinishEvent();
	}
}
