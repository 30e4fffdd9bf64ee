using UnityEngine;
using System.Collections;

/// <summary>
/// Slams doors shut a while after they were opened.
/// </summary>
public class ScareManager : MonoBehaviour
{
	//SINGLETON
	private static ScareManager instance;
	public static ScareManager Instance{get{ return instance;}}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void SetThisDoorToSlam(DoorBase door, float seconds)
	{
		StartCoroutine(SlamDoor(door, seconds));
	}

	IEnumerator SlamDoor(DoorBase door, float seconds)
	{
		yield return new WaitForSeconds(seconds);

		// The door may have gone with its level.
		if (door)
		{
			door.SlamDoorShut();
		}
	}
}
