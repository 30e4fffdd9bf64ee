/*
 * Puts skins[AppManager pprefsPhoneSkin] on the phone material's _MainTex, on Awake and when skin
 * buttons call SetSkin.
 */
using UnityEngine;

public class PhoneSkinControl : MonoBehaviour {
	
	public Material phoneSkin;
    public Texture[] skins;
	// Use this for initialization
	void Awake () {
        SetSkin();
	}

	public void SetSkin() {
        if (AppManager.Instance != null) {
            phoneSkin.SetTexture("_MainTex", skins[AppManager.Instance.pprefsPhoneSkin]);
        }
	}
}
