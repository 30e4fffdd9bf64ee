/*
 * Kills the player on contact with an object tagged Huntsman. Entering a trigger always does. A
 * physical collision does only while HuntsmanManager is not ignoring the player. Each death also
 * idles the HuntsmanMecanimControl found by FindObjectOfType in Start.
 */
using UnityEngine;

public class PlayerHuntsmanInteractionControl : MonoBehaviour 
{
	HuntsmanMecanimControl huntsmanControl;

	// Code ///////////////////////////////////////////////////////////////////
	
	void Start()
	{
		huntsmanControl = (HuntsmanMecanimControl) FindObjectOfType ( typeof ( HuntsmanMecanimControl ) );
		
	}
	
	void OnTriggerEnter(Collider other) 
	{
        if(other.tag == "Huntsman")
		{
			Debug.Log("Got a death wish fucker?");
			PlayerManagerMk2.Instance.InstantDeath();
			huntsmanControl.Idle();
		}
    }
	
	void OnCollisionEnter(Collision collision) 
	{
		Debug.Log(collision.gameObject.tag);
		if(collision.gameObject.tag != "Huntsman")
			return;
		
		if(HuntsmanManager.Instance.ignorePlayer)
		{
			Debug.Log("Wake Up Huntsman?!");
		}
		else
		{
			Debug.Log("Got a death wish fucker?");
			PlayerManagerMk2.Instance.InstantDeath();
			huntsmanControl.Idle();
		}
			
		
		
    }
}
