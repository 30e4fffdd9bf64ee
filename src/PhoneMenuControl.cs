/*
 * Drives the main menu as a phone model that tweens between poses, plus pages of widgets. Awake
 * places the phone at the start pose of phonePositions[startPosition], Start shows only the main
 * dialog, and a delayed call from outside then tweens it to its end pose. Clicks from the buttons
 * found on enable are routed by button name. Play and Save prepare game state and tween the phone
 * to its finish pose, whose completion loads the world level; other names switch pages or toggle
 * stored preferences.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One menu pose set: Awake uses the start pose, the intro tween the end pose, the exit tweens the
/// finish pose, and timeInSeconds is the duration of both move and rotate.
/// </summary>
[System.Serializable]
public class PhonePosition {
	public string name;
	public Vector3 startPosition;
	public Vector3 endPosition;
	public Vector3 startEulers;
	public Vector3 endEulers;
	public Vector3 finishPosition;
	public Vector3 finishEulers;
	public float timeInSeconds;
}

public class PhoneMenuControl : MonoBehaviour {
	
	public GameObject actualPhoneModel;
	public PhonePosition[] phonePositions;
	/// <summary>
	/// Index into phonePositions shared by Awake, the intro, DoPlayBtn and PutPhoneAway, so it must
	/// be in range.
	/// </summary>
	public int startPosition;
    public GameObject[] mainDialogWidgets;
    public GameObject[] settingsWidgets;
    public GameObject[] controlsWidgets;
	/// <summary>
	/// True while the controls page is shown, since ShowControlsWidgets sets it; Back checks it.
	/// </summary>
	private bool showingSettings;
	public float startDelay = 1.5f;
	
    void Awake() {
		if( phonePositions.Length > 0 ) {
			actualPhoneModel.transform.position = phonePositions[startPosition].startPosition;
			actualPhoneModel.transform.eulerAngles = phonePositions[startPosition].startEulers;
		}
    }
    void Start() {
		//actual start is called in coroutine...
        SetupGui();
    }
	
	/// <summary>
	/// FindObjectsOfType only returns active objects, so only buttons active now are subscribed;
	/// OnEnable runs before Start, where SetupGui hides the settings and controls widgets.
	/// </summary>
	void OnEnable() {
        //subscribe to button clicks
        Button[] buttons = FindObjectsOfType(typeof(Button)) as Button[];
        for (int i = 0; i < buttons.Length; i++) {
			buttons[i].UiButtonClicked += new Button.ButtonClicked(ButtonClicked);
        }
        //and group buttons...
        GroupButton[] groupButtons = FindObjectsOfType(typeof(GroupButton)) as GroupButton[];
        for (int i = 0; i < groupButtons.Length; i++) {
			groupButtons[i].UiGrpButtonClicked += new GroupButton.GroupButtonClicked(GroupButtonClicked);
        }
		//and xbox buttons
		XboxControllerButton[] xboxButtons = FindObjectsOfType(typeof(XboxControllerButton)) as XboxControllerButton[];
		for (int i = 0; i < xboxButtons.Length; i++) {
			xboxButtons[i].UiButtonClicked += new XboxControllerButton.ButtonClicked(ButtonClicked);
		}
	}
	
	void OnDisable() {
		//unsubscribe to button clicks
        Button[] buttons = FindObjectsOfType(typeof(Button)) as Button[];
        for (int i = 0; i < buttons.Length; i++) {
			// A new delegate on the same method and target compares equal, so this removes the one
			// added in OnEnable.
			buttons[i].UiButtonClicked -= new Button.ButtonClicked(ButtonClicked);
        }
        //and group buttons...
        GroupButton[] groupButtons = FindObjectsOfType(typeof(GroupButton)) as GroupButton[];
        for (int i = 0; i < groupButtons.Length; i++) {
			groupButtons[i].UiGrpButtonClicked -= new GroupButton.GroupButtonClicked(GroupButtonClicked);
        }
		//and xbox buttons
		XboxControllerButton[] xboxButtons = FindObjectsOfType(typeof(XboxControllerButton)) as XboxControllerButton[];
		for (int i = 0; i < xboxButtons.Length; i++) {
			xboxButtons[i].UiButtonClicked -= new XboxControllerButton.ButtonClicked(ButtonClicked);
		}
	}

    private void ShowSettingsWidgets(bool shown) {
        for (int i = 0; i < settingsWidgets.Length; i++) {
            settingsWidgets[i].SetActive(shown);
        }
    }

    private void ShowMainDialogWidgets(bool shown) {
        for (int i = 0; i < mainDialogWidgets.Length; i++) {
            mainDialogWidgets[i].SetActive(shown);
        }
    }

    private void ShowControlsWidgets(bool shown) {
        for (int i = 0; i < controlsWidgets.Length; i++) {
            controlsWidgets[i].SetActive(shown);
        }
		// The flag follows the controls page, so Back sends controls to settings and anything else
		// to the main page.
		showingSettings = shown;
    }

    public void SetupGui() {
        ShowMainDialogWidgets(true);
        ShowSettingsWidgets(false);
        ShowControlsWidgets(false);
		showingSettings = false;
    }
	
	/// <summary>
	/// Run as a coroutine by MainMenuControl.Start; after startDelay (1.5 s by default) it plays
	/// the intro.
	/// </summary>
	public IEnumerator DoStartDelay() {
		yield return new WaitForSeconds(startDelay);
		PlayTransitionToStartPosition(startPosition);		
	}
	
	public void PlayTransitionToStartPosition(int idx) {
		PhonePosition pp = phonePositions[idx];
		// Only the move tween carries the callback; the rotate tween has the same duration, so
		// both end together.
		iTween.MoveTo(actualPhoneModel, iTween.Hash("position", pp.endPosition, "time", pp.timeInSeconds, "oncomplete", "TransitionFinished", "oncompletetarget", gameObject));
		iTween.RotateTo(actualPhoneModel, iTween.Hash("rotation", pp.endEulers, "time", pp.timeInSeconds));
	}
	
	public void PlayTransitionToFinishPosition(int idx) {
		PhonePosition pp = phonePositions[idx];
		// Completion sends LoadLevel to this object, so the level loads only once the phone
		// reaches its finish pose.
		iTween.MoveTo(actualPhoneModel, iTween.Hash("position", pp.finishPosition, "time", pp.timeInSeconds, "oncomplete", "LoadLevel", "oncompletetarget", gameObject));
		iTween.RotateTo(actualPhoneModel, iTween.Hash("rotation", pp.finishEulers, "time", pp.timeInSeconds));
	}
	
	/// <summary>
	/// Same exit tween as the finish transition on phonePositions[startPosition], but completion
	/// sends msg to callOn.
	/// </summary>
	public void PutPhoneAway(GameObject callOn, string msg) {
		//just put the phone away, but don't load a level...
		PhonePosition pp = phonePositions[startPosition];
		iTween.MoveTo(actualPhoneModel, iTween.Hash("position", pp.finishPosition, "time", pp.timeInSeconds, "oncomplete", msg, "oncompletetarget", callOn));
		iTween.RotateTo(actualPhoneModel, iTween.Hash("rotation", pp.finishEulers, "time", pp.timeInSeconds));
	}
	
	void TransitionFinished() {
		
	}
	
	void LoadLevel() {
        //just stop everything and go.
        AudioManager.Instance.StopAudioSequence();
		LevelManager.Instance.LoadLevelNow(Flags.Levels.World);
	}
	
	void DoPlayBtn() {
        AppManager.Instance.ToggleCursor(false);
        StartCoroutine(AudioManager.Instance.FadeDownCurrentPlaying(0f));
		//put the phone away; the level loads once the transition finishes
		PlayTransitionToFinishPosition(startPosition);
	}
	
	/// <summary>
	/// Branches test name substrings in order and the first match wins, e.g. a name containing both
	/// Play and Back runs Play; names matching none do nothing.
	/// </summary>
	void ButtonClicked(GameObject b) {
        if (b.name.Contains("Play")) {
            //reset save statics
            SavedGamesManager.Instance.StartNewGame();
            GameStateManager.Instance.NewGame();
            DoPlayBtn();
        } else if (b.name.Contains("Save")) {
            //read the save state values
            SavedGamesManager.Instance.LoadSaveData();
            //set new statics from save data in gsm
            GameStateManager.Instance.Setup();
            DoPlayBtn();
        } else if (b.name.Contains("Quit")) {
			StartCoroutine(AppManager.Instance.QuitGame());
		} else if (b.name.Contains("Back")) {
			//back button from controls/settings screens
			//click from controls
			if (showingSettings) {
                ShowControlsWidgets(false);
                ShowSettingsWidgets(true);
            } else {
                SetupGui();
            }
        } else if (b.name.Contains("Controls")) {
            //switch to controls page
            ShowSettingsWidgets(false);
            ShowControlsWidgets(true);
        } else if (b.name.Contains("Sex")) {
            //toggle bool
            switch (AppManager.Instance.pprefsSex) {
                // Stored 1 shows On and stores 0; stored 0 shows Off and stores 1; any other value
                // changes nothing.
                case 1:
                    b.SendMessage("SetOnState");
                    AppManager.Instance.pprefsSex = 0;
                    break;
                case 0:
                    b.SendMessage("SetOffState");
                    AppManager.Instance.pprefsSex = 1;
                    break;
            }
        } else if (b.name.Contains("Tatts")) {
            //toggle bool
            switch (AppManager.Instance.pprefsTattoos) {
                // Tattoos maps the other way: stored 0 shows On and stores 1, stored 1 shows Off
                // and stores 0.
                case 0:
                    b.SendMessage("SetOnState");
                    AppManager.Instance.pprefsTattoos = 1;
                    break;
                case 1:
                    b.SendMessage("SetOffState");
                    AppManager.Instance.pprefsTattoos = 0;
                    break;
            }
        }
    }
    
    void GroupButtonClicked(GameObject b) {
        //set playerprefs (hueg float array (or imagine having a list of skins...))
        //skin studios...
        if (b.name.Contains("Standard")) {
            // The index picks from PhoneSkinControl.skins, e.g. Pink stores 2 and SetSkin uses
            // skins[2]; a name matching none keeps the old index.
            AppManager.Instance.pprefsPhoneSkin = 0;
        } else if (b.name.Contains("Tech")) {
            AppManager.Instance.pprefsPhoneSkin = 1;
        } else if (b.name.Contains("Pink")) {
            AppManager.Instance.pprefsPhoneSkin = 2;
        }
        //gotta update the phoneskincontrol YO!
        PhoneSkinControl psc = FindObjectOfType(typeof(PhoneSkinControl)) as PhoneSkinControl;
        // With no active PhoneSkinControl the preference is stored but the material is not
        // refreshed.
        if (psc != null) {
            psc.SetSkin();
        }
        // Sent to the clicked button whichever branch ran.
        b.SendMessage("SetOnState");
    }
}
