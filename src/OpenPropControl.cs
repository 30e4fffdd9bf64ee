using UnityEngine;
using System.Collections;

/// <summary>
/// Prop that toggles open or closed through one-shot Animator bools and reveals a hidden item on
/// the first open.
/// </summary>
public class OpenPropControl : vp_Interactable {
	
	public Animator anim;
	private bool opened;
    public AudioClip sndFx;
    public GameObject hiddenItem;
	
	public override void Awake() {
		base.Awake();
		if( hiddenItem ) {
			//we're hiding something, such as a key...
			hiddenItem.SetActive(false);
		}
	}
	
    //override the interact function with our special open combination
    public override bool TryInteract(vp_FPPlayerEventHandler player) {
		//play sound
		if( SndFxManager.Instance ) {
			SndFxManager.Instance.SendToPositionAndPlayClip( transform.position, sndFx );
		}
		Debug.Log("DO OPEN!");
		if( !opened ) {
			anim.SetBool("Open", true);
			opened = true;
			//make the hidden item available now...
			if( hiddenItem ) {
				hiddenItem.SetActive(true);	
			}
		} else {
			anim.SetBool("Close", true);
			opened = false;
		}
		//start Bool reseting...
		StartCoroutine( ResetFlag( opened ) );
		return true;
    }
	
	/// <summary>
	/// After 0.1 s it clears the bool its own interact set, so the same trigger can fire again later.
	/// </summary>
	IEnumerator ResetFlag( bool wasOpened ) {
		yield return new WaitForSeconds(0.1f); //min amount of time animator insists on KEEPING the bool true...
		if( wasOpened ) {
			anim.SetBool("Open", false);
		} else {
			anim.SetBool("Close", false);
		}
	}
}
