/*
 * Logs a warning, with name and time, on each enable and disable.
 */
using UnityEngine;

public class LODControl : MonoBehaviour
{	
	void OnEnable()
	{
		Debug.LogWarning(name + " LOD was enabled" + Time.time);
	}
	
	void OnDisable()
	{
		Debug.LogWarning(name + " LOD was disabled" + Time.time);
	}
}
