/*
 * Loads a LevelSet by index, either as one scene or as a chain of async loads with progress dots
 * drawn in OnGUI. LoadLevelNow fades to black, stores a callback on AppManager that runs
 * LoadThisLevel, and raises LevelStartedLoading. The load itself waits for that callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : UiBase
{
	//EVENTS
	public delegate void LevelLoading();
	public event LevelLoading LevelStartedLoading;
	
	private void OnLevelLoading()
	{
		if (LevelStartedLoading != null){LevelStartedLoading ();}
	}
	
	//SINGLETON
	private static LevelManager instance;
	
	public static LevelManager Instance{get{ return instance;}}
		
	public Flags.Levels currentLoadedLevel;
    
    public LevelSet[] levels;
	
	private List<string> levelsToLoad;
	private int levelsToLoadCount = 0;
	private bool showLoading = false;
	private int loadedCount = 0;
	
	public override void Awake ()
	{
	    base.Awake();

        if (instance == null)
        {
            instance = this;
        }
	}
	
	public override void OnGUI ()
	{
		base.OnGUI();
		
		if(!showLoading) return;
		
		// One 64-pixel dot per scene, centred: three scenes give a 192-wide group starting 96
		// pixels left of centre, and dots below loadedCount use the "loading" style.
		GUI.BeginGroup(
			new Rect(screenCenter.x - (64 * levelsToLoadCount)/2, screenCenter.y - 32, 64 * levelsToLoadCount, 64)
		);
		
		for(int i = 0; i < levelsToLoadCount; i++){
			
			GUI.Label(new Rect(i * 64, 0, 64, 64), ".", (i < loadedCount?"loading":"loadingOff"));
			
		}
		
		GUI.EndGroup();
		
	}
	
	
    /// <summary>
    /// Load a level. Idx matches Flags.cs
    /// </summary>
    /// <param name="which"></param>
    public void LoadLevelNow(Flags.Levels which)
    {
		currentLoadedLevel = which;
        LoadLevelNow((int)currentLoadedLevel);

    }

    public void LoadLevelNow(int which)
    {
		currentLoadedLevel = (Flags.Levels)which;
        AppManager.Instance.FadeToBlack();
        AppManager.callbackDelegate = () =>
        {
            LoadThisLevel(which);
        };

        OnLevelLoading();
    }

    public void LoadThisLevel(int which)
    {
		currentLoadedLevel = (Flags.Levels)which;
		
		if(levels.Length <= 0){
			
			Debug.Log("No Levels to load!!");return;
			
		}
		
		// which indexes levels directly, so Flags.Levels values must match array positions.
		LevelSet ls = levels[which];
		
		if(ls.isAsyncSet){
		
			// Copied so the RemoveAt calls below leave the LevelSet's own array intact.
			levelsToLoad = new List<string>(ls.levels);
			levelsToLoadCount = levelsToLoad.Count;
			StartCoroutine(LoadLevels());
			showLoading = true;
		
		}else{
			
			Application.LoadLevel(ls.name);
			
		}
    }
	
	private IEnumerator LoadLevels(){
		
		if(levelsToLoad.Count <= 0){
			showLoading = false;
			levelsToLoad = null;
			levelsToLoadCount = 0;
			loadedCount = 0;
			
			yield break;
		}
		
		string lvl = levelsToLoad[0];
		AsyncOperation async ;
		
		// A still-full list means this is the first scene, which replaces the current one; later
		// entries load additively on top of it.
		if(levelsToLoad.Count == levelsToLoadCount){
			
			async = Application.LoadLevelAsync(lvl);

		}else{
			
			async = Application.LoadLevelAdditiveAsync(lvl);

		}
		
		levelsToLoad.RemoveAt(0);
		
		yield return async;
		loadedCount ++;
		
		// Each step starts a new coroutine for the next entry until the list is empty. At that
		// point the branch above resets the counters and hides the dots.
		StartCoroutine(LoadLevels());
	}
	
}

[System.Serializable]
public class LevelSet{
	public string name;
	public bool isAsyncSet = false;
	public string[] levels;
}
