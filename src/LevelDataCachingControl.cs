using UnityEngine;

// This just caches the level ready to go. Other $levelcontrol.cs scripts enable items when the scene is loaded
public class LevelDataCachingControl : MonoBehaviour 
{	
	public bool cacheLevelData = false;
}
