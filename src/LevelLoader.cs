using UnityEngine;

public class LevelLoader : MonoBehaviour {
	
	public string levelToLoad = "01-MainMenu";

	// Use this for initialization
	void Start () {
		// Called in Start so every Awake in this scene runs first.
		Application.LoadLevel(levelToLoad);
	}
	

}
