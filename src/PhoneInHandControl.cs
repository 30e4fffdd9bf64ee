using UnityEngine;
using System.Collections;

/// <summary>
/// Phone held in hand: a torch made of lights, plus a screen showing the phone camera's render
/// texture.
/// </summary>
public class PhoneInHandControl : MonoBehaviour {
	
	public Light[] flashLights;
	public Camera phoneCamera;
	public GameObject phoneScreen;
	public RenderTexture phoneCameraView;
    public Texture black;
    public Texture white;
    private bool torchToggle;
    private bool torchOn;
    public float phoneScreenToSleepDelay = 5f;
	
	// Use this for initialization
	void Awake () {
    }
    void Start() {
        TorchAppOff();
		ShowPhoneCameraView();
	}
	
	// Update is called once per frame
    void Update() {
        if (!PlayerManagerMk2.Instance) {
            return;
        }
        //if the player is doing a ghost experience... die...
        if (PlayerManagerMk2.Instance.ghostTalking) {
			return;	
		}
		if (Input.GetButtonUp("Torch Toggle") || InControl.InputManager.ActiveDevice.Action4.WasPressed) {
            ToggleTorch();
		}
    }
    
    public IEnumerator SetupPhone(float delay) {
        yield return new WaitForSeconds(delay);
        ShowPhoneCameraView();
    }
    
    
    
    /// <summary>
    /// torchToggle is the requested state and torchOn is the actual one; with no lights the torch
    /// never reports on.
    /// </summary>
    public void ToggleTorch() {
        torchToggle = !torchToggle;
        PlayerManagerMk2.Instance.isTorchOn = torchToggle;
        if( torchToggle ) {
			LightOn();
        } else {
			LightOff();
        }
    }
	
	void LightOn() {
        //doing this to make sure nothing weird happens...
        if( torchOn ) {
			return;	
		}
		if( flashLights.Length > 0 ) {
			foreach( Light light in flashLights ) {
				//activate the lights
                light.enabled = true;
            }
            torchOn = true;
			//show the camera
			ShowPhoneCameraView();
		}
	}
	
	void LightOff() {
        //doing this to make sure nothing weird happens...
        if( !torchOn ) {
             return;	
        }
        TorchAppOff();
	}
    
    public void GhostAppeared() {
    }

    /// <summary>
    /// Clears both flags so the next toggle always turns the torch on.
    /// </summary>
    public void TorchAppOff() {
		torchOn = false;
        torchToggle = false;
        foreach( Light light in flashLights ) {
            //deactivate torch
            light.enabled = false;
        }
	}
    
    
    //////////////////////////////////// public calls
    public void WakePhoneScreen(Texture tx) {
        SetPhoneScreenTexture( tx );
    }
    
    public void ShowPhoneCameraView() {
        phoneCamera.enabled = true;
        WakePhoneScreen( phoneCameraView );
    }

    private void SetPhoneScreenTexture( Texture tex ) {
        phoneScreen.renderer.material.mainTexture = tex;   
    }
}
