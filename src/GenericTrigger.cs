/*
 * Turns trigger enter and exit events into named messages, but only for colliders whose tag
 * matches one of filterTags. With messageParent set, the message goes up through this object and
 * its ancestors. Otherwise it goes only to callMessageOn.
 */
using UnityEngine;

public class GenericTrigger : MonoBehaviour {
	
	public string messageEnter;
	public string messageExit;
	public GameObject callMessageOn;
	public string[] filterTags;
	
	public bool messageParent = true;
	
	void Awake()
	{
		// Forces the collider into trigger mode so that OnTriggerEnter and OnTriggerExit are
		// called.
		this.collider.isTrigger = true;
	}

	void OnTriggerEnter (Collider other) {
		
		// An empty filterTags array lets no collider through.
		bool passFilter = false;
		foreach(string s in filterTags)
		{
			if(other.tag == s)
			{
				passFilter = true;
			}
		}
		
		if(passFilter)
		{
			if(messageParent)
			{
				if(!string.IsNullOrEmpty(messageEnter))
				{
					SendMessageUpwards(messageEnter);
				}
			}
			else
			{
				
				if(!string.IsNullOrEmpty(messageEnter) && callMessageOn)
				{
					callMessageOn.SendMessage(messageEnter);
				}
			}
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		bool passFilter = false;
		foreach(string s in filterTags)
		{
			if(other.tag == s)
			{
				passFilter = true;
			}
		}
		
		if(passFilter)
		{
			if(messageParent)
			{
				if(!string.IsNullOrEmpty(messageExit))
				{
					SendMessageUpwards(messageExit);
				}
			}
			else
			{
				
				if(!string.IsNullOrEmpty(messageExit) && callMessageOn)
				{
					callMessageOn.SendMessage(messageExit);
				}
			}
		}
		
	
	}
}
