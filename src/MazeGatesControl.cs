using UnityEngine;
using System.Collections;

/// <summary>
/// Gate set that opens only when the player holds the maze key and that reports maze entry and
/// exit.
/// </summary>
public class MazeGatesControl : DoorBase {

    public GameObject[] doorPivots;
    public float[] openYs;
    public float openGatesTimeInSecs;
	public AudioClip openGatesSnd;
	public AudioClip lockedSnd;
	public float openDelay = 1f;
	
	/// <summary>
	/// Replaces the base trigger behaviour; touching the gate only tells the game state manager
	/// about the maze.
	/// </summary>
	protected override void OnTriggerEnter(Collider other) {
        if (other.tag == "Player" ) {
            //and let the gsm know we've entered the maze
            if( GameStateManager.Instance ) {
                GameStateManager.Instance.PlayerEnteredTheMaze();
            }
        }
	}
	
	void OnTriggerExit(Collider other) {
		if (other.tag == "Player" ) {
            //and let the gsm know we've exited the maze
            if( GameStateManager.Instance ) {
                GameStateManager.Instance.PlayerExitedTheMaze();
            }
		}
	}
	
    /// <summary>
    /// Once opened, every later interaction just keeps the collider as a trigger and refuses.
    /// </summary>
    public override bool TryInteract(vp_FPPlayerEventHandler player) {
		if( done ) {
			SetupCollider();
			return false;	
		}
        //tell playermanager that to NOT play a door switch
        PlayerManagerMk2.Instance.doorSwitchInUse = true;
        // Only the maze key opens the gate; any other item plays the locked sound instead.
        if( PlayerManagerMk2.Instance.holdingKey == Flags.ToyType.KeyToMaze ) {
            //turn off collider
            collider.enabled = false;
            // With no pivots the collider is still turned off, but nothing plays or animates.
            if (doorPivots.Length > 0) {
                PlayOpenSound();
                StartCoroutine(DelayToOpenAnimation());
            }
        } else {
			SndFxManager.Instance.SendToPositionAndPlayClip( transform.position, lockedSnd );
			StartCoroutine( DelayInteractReturn() );
		}
        return true;
    }

    /// <summary>
    /// Removes itself from the player's animation callback so the gate opens only once.
    /// </summary>
    protected override void OpenDoorNow() {
        PlayerManagerMk2.Instance.OnSetAnimationDelayCallback -= OpenDoorNow;
        //let people know we're opening a door
        OnStartEvent();
		done = true;
        SaveState();
        //do the animation.... on ALL my doors
        for (int i = 0; i < doorPivots.Length; i++) {
            currentEulerState = new Vector3(doorPivots[i].transform.localEulerAngles.x, openYs[i], doorPivots[i].transform.localEulerAngles.z);
            iTween.RotateTo(doorPivots[i], iTween.Hash("rotation", currentEulerState, "time", openGatesTimeInSecs, "easetype", easeType, "oncomplete", "OpenedDoorCallback", "oncompletetarget", gameObject));
        }
	}

    /// <summary>
    /// Used when restoring a saved opened state: the pivots snap to open with no tween or sound.
    /// </summary>
    protected override void ForceOpenDoor() {
        done = true;
        SaveState();
        //do the animation.... on ALL my doors
        for (int i = 0; i < doorPivots.Length; i++) {
            currentEulerState = new Vector3(doorPivots[i].transform.localEulerAngles.x, openYs[i], doorPivots[i].transform.localEulerAngles.z);
            doorPivots[i].transform.localEulerAngles = currentEulerState;
        }
        SetupCollider();
    }
	
	protected override void PlayOpenSound() {
        SndFxManager.Instance.SendToPositionAndPlayClip( transform.position, openGatesSnd);
	}
	
	IEnumerator DelayToOpenAnimation() {
		yield return new WaitForSeconds(openDelay);
		OpenDoorNow();	
	}
	
	void SetupCollider() {
		//turn our collider into a trigger collider
		collider.isTrigger = true;
		// Layer 2 is Unity's built-in Ignore Raycast layer, so interaction rays pass through the
		// open gate.
		gameObject.layer = 2;
	}
}
