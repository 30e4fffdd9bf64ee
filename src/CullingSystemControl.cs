/*
 * Passes quadrant trigger enters and exits to the maze or orphanage culling manager by the
 * collider's name. It then picks the inside, cellar or outside background audio from where this
 * object's collider bounds sit in the orphanage.
 */
using UnityEngine;

public class CullingSystemControl : MonoBehaviour
{
	BgAudioControl bgac;

	void Start ()
	{
		//only add this if we have the CS
		if (OCSManager.Instance != null)
		{
			bgac = FindObjectOfType(typeof(BgAudioControl)) as BgAudioControl;
			CheckQuadrantBgAudio();
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		switch(other.tag)
		{
			case "MazeQuadrant":
				MCSManager.Instance.ChangeQuadrant(other.name);
				break;
				
			case "OrphanageQuadrant":
				OCSManager.Instance.ChangeQuadrant(other.name);
				break;
		}

		// Runs after every trigger enter, tagged or not, so audio is rechecked on any contact.
		CheckQuadrantBgAudio();
	}

	void OnTriggerExit(Collider other)
	{
		switch(other.tag)
		{
			// Only orphanage quadrants get a leave call; maze quadrants get none.
			case "OrphanageQuadrant":
				OCSManager.Instance.LeftQuadrant(other.name);
				break;
		}
	}

	public void CheckQuadrantBgAudio()
	{
		if (OCSManager.Instance != null)
		{
			Flags.Quadrant q = OCSManager.Instance.IsThePlayerInside(collider.bounds);

			if (q == Flags.Quadrant.InsideBuilding)
			{
				bgac.StartInsideAudio();
			}
			else if (q == Flags.Quadrant.InCellar)
			{
				bgac.StartCellarAudio();
			}
			else //outside
			{
				bgac.StartOutsideAudio();
			}
		}
	}
}
