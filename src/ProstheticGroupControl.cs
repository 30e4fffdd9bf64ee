/*
 * When applyRandomYRotation is set, Awake gives each listed prosthetic a random local Y angle from
 * 0 to 360 degrees, keeping X and Z.
 */
using UnityEngine;

public class ProstheticGroupControl : MonoBehaviour {
	
	public Transform[] prosthetics;
	public bool applyRandomYRotation = true;
	
	void Awake()
	{
		if(applyRandomYRotation)
		{
			foreach(Transform tf in prosthetics)
			{
				Vector3 newEuler = new Vector3(tf.localEulerAngles.x, Random.Range(0f, 360f), tf.localEulerAngles.z);
				tf.localEulerAngles = newEuler;
			}
		}
	}
	
}
