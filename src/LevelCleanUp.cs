/*
 * On awake, destroys each listed object and, unless deleteSelf is cleared, its own game object.
 */
using UnityEngine;

public class LevelCleanUp : MonoBehaviour {

	public GameObject[] deleteOnAwake;
	public bool deleteSelf = true;

	void Awake()
	{
		foreach(GameObject o in deleteOnAwake)
		{
			Destroy(o);
		}
		
		if(deleteSelf)
		{
			Destroy(gameObject);
		}
	}

}
