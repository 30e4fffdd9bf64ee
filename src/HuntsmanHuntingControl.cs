using UnityEngine;

public class HuntsmanHuntingControl : MonoBehaviour
{
	public Transform castFrom;
	public float detectionDistance = 15.0f;
	public LayerMask ignoreLayers;
	public bool lookAtPlayer; //a way to see which way this guy will search
	Transform player;
	PlayerManagerMk2 playerBrains;
	HuntsmanMecanimControl locomotion;
	Transform me;
	public GameObject healthZapperTrigger;
	public GameObject healthZapperTriggerInside;

	void OnEnable()
	{
		//cache
		me = transform;

		//as masters we initialize once
		locomotion = FindObjectOfType(typeof(HuntsmanMecanimControl)) as HuntsmanMecanimControl;

		healthZapperTrigger.SetActive(false);
	}

	public void SetPlayerData(PlayerManagerMk2 pb, Transform t)
	{
		playerBrains = pb;
		player = t;
	}

	void OnTriggerEnter(Collider other)
	{
		// idleZapping is checked before hunting, so when both flags are set the idle-zapping
		// behaviour wins.
		if (HuntsmanManager.Instance.idleZapping)
		{
			// Layer 11 is treated as the player.
			if (other.gameObject.layer == 11) //player
			{
				locomotion.StopAWandering();
				
				//tell the player brains to apply the bulb and start the round of flashing
				playerBrains.HuntsmanHasGotYouRunAway();
				locomotion.StopDelayEndWaitingToZapPlayer();
			}
		}

		else if (HuntsmanManager.Instance.hunting)
		{
			if (other.gameObject.layer == 11) //player
			{
				HuntIsDone();
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (HuntsmanManager.Instance.idleZapping)
		{
			if (other.gameObject.layer == 11) //player
			{
				// The Huntsman starts wandering again as soon as the player leaves the zap
				// trigger.
				playerBrains.YouGotAwayFromHim();
				locomotion.StartAWandering();
			}
		}
	}

	public void IdleHunt()
	{
		HuntsmanManager.Instance.idleZapping = true;
		//show the zapper trigger that fits where the Huntsman is
		if (HuntsmanManager.Instance.inMaze)
		{
			// Only one zapper trigger is active at a time, picked by whether the Huntsman is in
			// the maze.
			healthZapperTriggerInside.SetActive(false);
			healthZapperTrigger.SetActive(true);
		}
		else
		{
			healthZapperTriggerInside.SetActive(true);
			healthZapperTrigger.SetActive(false);
		}
	}

	void HuntIsDone()
	{
		HuntsmanManager.Instance.hunting = false;
		StopMoving();
		locomotion.StartZapping();
		TurnToPlayer();
		Debug.Log("FOUND the player! Stop and go into idle zapping mode");
	}

	void StopMoving()
	{
		// agent.Stop is skipped when the navigation agent is disabled.
		if (!locomotion.agent.enabled)
		{
			return;
		}

		locomotion.agent.Stop();
		locomotion.Idle();
	}

	void TurnToPlayer()
	{
		Vector3 forward = me.TransformDirection(Vector3.forward);
		Vector3 toOther = player.position - me.position;

		// A negative dot product means the player is behind the Huntsman, so it turns around.
		// Otherwise it keeps its facing.
		if (Vector3.Dot(forward, toOther) < 0)
		{

			Debug.Log("180 required");

			//rotate 180 degrees
			locomotion.TurnAround();
		}

	}

}
