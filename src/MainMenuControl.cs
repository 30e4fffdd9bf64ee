/*
 * Shows the cursor on Awake, then on Start begins the phone menu's delayed intro transition.
 */
using UnityEngine;

public class MainMenuControl : MonoBehaviour {
	
	void Awake() {
		AppManager.Instance.ToggleCursor( true );	
	}
	
	void Start () {
		PhoneMenuControl phoneMenu = FindObjectOfType(typeof(PhoneMenuControl)) as PhoneMenuControl;
		StartCoroutine( phoneMenu.DoStartDelay() );
	}

}
