using UnityEngine;
using System.Collections;

public class DoorBase : vp_Interactable
{
	public bool					portal;
	public bool					canCloseAgain;
	public bool					locked = true;
	public float				openInSeconds = 1f;
	public float				closeInSeconds = 0.5f;
	public float				openY;
	public float				closeY;
	float						delayToPerformOpenClose = 0.5f;
	public iTween.EaseType		easeType;
	[HideInInspector]public Vector3				currentPositionState;
	[HideInInspector]public Vector3				currentEulerState;

	public bool		controlsAnotherObject;
	public GameObject	sendMsgTo;

	//
	// door sound call back
	//

	AudioClip		doorSnd;
	/// <summary>
	/// Lock state captured at Awake. It keeps the opening sound choice tied to the starting lock
	/// even after locked changes.
	/// </summary>
	bool			thisDoorIsWasLocked;

	//
	// open/close call backs
	//

	public delegate void DoorEventHandler();
	public event DoorEventHandler DoorToOpenEvent;
	public event DoorEventHandler DoorClosedEvent;

	/// <summary>
	/// Handle initial door state
	/// </summary>
	public override void Awake()
	{
		base.Awake();

		currentPositionState = transform.localPosition;
		currentEulerState = transform.localEulerAngles;
		thisDoorIsWasLocked = locked;
	}

	/// <summary>
	/// Handle door initial state
	/// </summary>
	protected override void OnEnable()
	{
		base.OnEnable();

		transform.localPosition = currentPositionState;
		transform.localEulerAngles = currentEulerState;
	}

	/// <summary>
	/// Handle start
	/// </summary>
	protected override void Start()
	{
		base.Start();

		// A door saved as open snaps open on load, with no swing, sound or events.
		if ( done == true )
			ForceOpenDoor();
	}

	/// <summary>
	/// Handle player interact control
	/// </summary>
	public override bool TryInteract( vp_FPPlayerEventHandler player )
	{
		// Cleared by the open or close callback. When the door is locked it is cleared after a one
		// second delay instead.
		PlayerManagerMk2.Instance.doorSwitchInUse = true;

		if ( locked == false )
			DoDoorAction();
		else
			if ( PlayerManagerMk2.Instance.holdingKey == Flags.ToyType.KeyToMaze )
				DoDoorAction();
			else
			{
				if ( SndFxManager.Instance )
					SndFxManager.Instance.SendToPositionAndPlayClip( transform.position, SndFxManager.Instance.LockedDoorSnd );

				StartCoroutine( DelayInteractReturn() );
			}

		return true;
	}

	void DoDoorAction()
	{
		if ( done == false )
			OpenDoor();
		else
			CloseDoor();
	}

	/// <summary>
	/// Handle leaving interact
	/// </summary>
	protected virtual IEnumerator DelayInteractReturn()
	{
		yield return new WaitForSeconds( 1f );

		PlayerManagerMk2.Instance.doorSwitchInUse = false;
	}

	/// <summary>
	/// Handle door opening
	/// </summary>
	protected virtual void OpenDoor( bool autoDoorClose = false )
	{
		// With empty hands the door waits for the player's switch animation. OpenDoorNow removes
		// itself from the callback, so it fires once per press.
		if ( PlayerManagerMk2.Instance.toyHeld == Flags.ToyType.None && autoDoorClose == false )
		{
			PlayerManagerMk2.Instance.OnSetAnimationDelayCallback += OpenDoorNow;
			StartCoroutine( PlayerManagerMk2.Instance.SetAnimationBoolDelayedCallback( "DoorSwitch", true, delayToPerformOpenClose ) );
		}
		else
			OpenDoorNow();
	}

	/// <summary>
	/// Doors open over the length of the sound,set the speed of door here
	/// </summary>
	protected virtual void SetOpenSpeedOfDoor()
	{
		// The swing lasts as long as the chosen sound, with a fallback of 2 s. The inspector value
		// of openInSeconds is overwritten on every open.
		doorSnd = ( SndFxManager.Instance ) ? SndFxManager.Instance.ReturnRandomDoor( thisDoorIsWasLocked ) : null;

		if ( doorSnd != null )
			openInSeconds = doorSnd.length;
		else
			openInSeconds = 2f;
	}

	/// <summary>
	/// Doors open over the length of the sound,set the speed of door here
	/// </summary>
	protected virtual void SetCloseSpeedOfDoor()
	{
		doorSnd = ( SndFxManager.Instance ) ? SndFxManager.Instance.ReturnRandomDoor( false ) : null;

		if ( doorSnd != null )
			closeInSeconds = doorSnd.length;
		else
			closeInSeconds = 2f;
	}

	/// <summary>
	/// Open the door (stops auto close from triggering)
	/// </summary>
	protected virtual void OpenDoorNow()
	{
		PlayerManagerMk2.Instance.OnSetAnimationDelayCallback -= OpenDoorNow;

		OnStartEvent();

		// done is saved as open before the swing starts, so a save made mid-swing records the door
		// open.
		done = true;
		SaveState();

		// Target is stored first so that a disable and re-enable mid-swing lands on the open pose.
		currentEulerState = new Vector3( transform.localEulerAngles.x, openY, transform.localEulerAngles.z );

		SetOpenSpeedOfDoor();
		
		iTween.RotateTo( gameObject,
						iTween.Hash(
						"rotation", currentEulerState,
						"time", openInSeconds,
						"easetype", easeType,
						"oncomplete", "OpenedDoorCallback",
						"oncompletetarget", gameObject ) );

		PlayOpenSound();
	}

	protected virtual void ForceOpenDoor()
	{
		// A portal door reports itself to OCSManager one second later. This happens only on the
		// forced, saved-open path.
		if ( portal == true )
			StartCoroutine( DelayedActionOnDoorSaveState() );

		done = true;
		SaveState();

		currentEulerState = new Vector3( transform.localEulerAngles.x, openY, transform.localEulerAngles.z );

		transform.localEulerAngles = currentEulerState;
	}

	IEnumerator DelayedActionOnDoorSaveState()
	{
		yield return new WaitForSeconds( 1f );

		if ( OCSManager.Instance )
			OCSManager.Instance.PortalOpen( gameObject.name );
	}

	/// <summary>
	/// Door open sound call
	/// </summary>
	protected virtual void PlayOpenSound()
	{
		if ( SndFxManager.Instance )
			SndFxManager.Instance.SendToPositionAndPlayClip( transform.position, doorSnd );
	}

	/// <summary>
	/// Door close sound call
	/// </summary>
	protected virtual void PlayCloseSound()
	{
		if ( SndFxManager.Instance )
			SndFxManager.Instance.SendToPositionAndPlayClip( transform.position, doorSnd );
	}

	/// <summary>
	/// Handle door close logic
	/// </summary>
	protected virtual void CloseDoor( bool autoDoorClose = false )
	{
		if ( PlayerManagerMk2.Instance.toyHeld == Flags.ToyType.None && autoDoorClose == false )
		{
			StartCoroutine( PlayerManagerMk2.Instance.SetAnimationBoolDelayedCallback( "DoorSwitch", true, delayToPerformOpenClose ) );
			PlayerManagerMk2.Instance.OnSetAnimationDelayCallback += CloseDoorNow;
		}
		else
			CloseDoorNow();
	}

	/// <summary>
	/// Handle closing of the door
	/// </summary>
	void CloseDoorNow()
	{
		PlayerManagerMk2.Instance.OnSetAnimationDelayCallback -= CloseDoorNow;

		ClosingDoor();
	}

	/// <summary>
	/// close the door
	/// </summary>
	public void ClosingDoor()
	{
		// done stays true until ClosedDoorCallback, so a save made while closing still records the
		// door open.
		currentEulerState = new Vector3( transform.localEulerAngles.x, closeY, transform.localEulerAngles.z );
		
		SetCloseSpeedOfDoor();

		iTween.RotateTo( gameObject,
						iTween.Hash(
						"rotation", currentEulerState,
						"time", closeInSeconds,
						"easetype", easeType,
						"oncomplete", "ClosedDoorCallback",
						"oncompletetarget", gameObject ) );

		PlayCloseSound();
	}

	/// <summary>
	/// close the door
	/// </summary>
	public void SlamDoorShut()
	{
		// Skips the tween and sound but still resets done and saves through the callback.
		transform.localEulerAngles = new Vector3( transform.localEulerAngles.x, closeY, transform.localEulerAngles.z );

		ClosedDoorCallback();
	}

	/// <summary>
	/// set door to random position
	/// </summary>
	public void SetRandomOpenRotation()
	{
		transform.localEulerAngles = new Vector3( transform.localEulerAngles.x, Random.Range( openY, closeY ), transform.localEulerAngles.z );
	}

	/// <summary>
	/// Handle door completion callback
	/// </summary>
	protected virtual void OpenedDoorCallback()
	{
		PlayerManagerMk2.Instance.doorSwitchInUse = false;

		// OnFinishEvent raises DoorClosedEvent here, at the end of the opening swing.
		OnFinishEvent();

		if ( controlsAnotherObject == true && sendMsgTo )
			sendMsgTo.SendMessage( "DoAction" );

		doorSnd = null;
	}

	/// <summary>
	/// Handle closed door callback
	/// </summary>
	protected virtual void ClosedDoorCallback()
	{
		PlayerManagerMk2.Instance.doorSwitchInUse = false;

		done = false;
		SaveState();

		doorSnd = null;
	}

	/// <summary>
	/// door opening event
	/// </summary>
	public virtual void OnStartEvent()
	{
		// Raising an event with no subscribers would throw, hence the null check.
		if ( DoorToOpenEvent != null )
			DoorToOpenEvent();
	}

	/// <summary>
	/// door closed event
	/// </summary>
	public virtual void OnFinishEvent()
	{
		if ( DoorClosedEvent != null )
			DoorClosedEvent();
	}
}
