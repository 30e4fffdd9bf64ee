/*
 * On entering a trigger on layer 10 or 17, it plays its own footstep sound.
 */
using UnityEngine;

public class HuntsmanFootControl : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		switch(other.gameObject.layer)
		{
		case 10: //carpet
		case 17: //mecanim cap layer
			Play();
			break;
		}
	}

	void Play()
	{
		if (audio.isPlaying)
		{
			//don't double hit
			return;
		}

		if (HuntsmanManager.Instance.ignorePlayer)
		{
			return;
		}

		// It passes this foot's GameObject upward as FootHitGround's argument.
		SendMessageUpwards("FootHitGround", gameObject, SendMessageOptions.DontRequireReceiver);
		audio.Play();
	}
}
