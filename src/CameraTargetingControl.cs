using UnityEngine;

/// <summary>
/// Casts a ray from the camera each frame and tells a tagged object within 5 units to interact or
/// highlight.
/// </summary>
public class CameraTargetingControl : MonoBehaviour 					
{
	float targetingRayLength = 5.0f;
	Camera cam;
	Transform camT;
	Transform targetTransform;
	bool tellHitToHiLight;
	bool tellHitToInteract;
	bool hittingItemOfInterest;
	bool interactMsgSent;

	public string[] tagsOfInterest;

	void Awake ()
	{
		cam = GetComponent<Camera>();
		camT = cam.transform;
	}
	
	void Update ()
	{
		TargetingRaycast();
	}

	public void TargetingRaycast()
	{
		if (cam != null)
		{
			RaycastHit hit;
			Ray ray = new Ray(camT.position, camT.forward);
			// A ray that hits nothing is looking away too.
			hittingItemOfInterest = false;
			
			if (Physics.Raycast(ray, out hit, targetingRayLength))
			{
				//check to see if it's one of our tagged items
				bool isHit = false;
				for (int i = 0; i < tagsOfInterest.Length; i++)
				{
					if (hit.collider.tag == tagsOfInterest[i])
					{
						isHit = true;
					}
				}

				// Another target in view counts as looking away from the old one for this frame, so it
				// is turned off and the new one is taken on the next.
				if ((tellHitToHiLight || tellHitToInteract) && targetTransform != hit.collider.transform)
				{
					isHit = false;
				}

				// The flags are set here and cleared only once the player looks away, so a target
				// keeps its state until then.
				if (isHit)
				{
					targetTransform = hit.collider.transform;

					switch (hit.collider.tag)
					{
						case "Door":
						case "Window":
						case "Switch":
						case "Ladder":
						case "Gate":
						tellHitToInteract = true;
						break;

						case"Prop":
						tellHitToHiLight = true;
						tellHitToInteract = true;
						break;
					}


					hittingItemOfInterest = true;
				}

				else
				{
					hittingItemOfInterest = false;
				}
				
			}

			//send message to target but only do this once so check for the bool
			if (hittingItemOfInterest)
			{
				if (tellHitToHiLight)
				{
					targetTransform.BroadcastMessage("HiLight", SendMessageOptions.DontRequireReceiver);
				}

				// Interact is sent once per target. HiLight is sent again on every frame.
				if (tellHitToInteract && !interactMsgSent)
				{
					targetTransform.BroadcastMessage("Interact", SendMessageOptions.DontRequireReceiver);
					interactMsgSent = true;
				}
			}

			//if we move away from the target, tell it to turn off
			else if (tellHitToHiLight || tellHitToInteract)
			{
				if (tellHitToHiLight)
				{
					targetTransform.BroadcastMessage("HiLightOff", SendMessageOptions.DontRequireReceiver);
				}
				if (tellHitToInteract)
				{
					targetTransform.BroadcastMessage("InteractOff", SendMessageOptions.DontRequireReceiver);
				}

				tellHitToHiLight = false;
				tellHitToInteract = false;
				interactMsgSent = false;

				targetTransform = null;
			}

		}//end if cam view
	}
}
