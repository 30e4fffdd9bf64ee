/*
 * A door that, when slamClose is set, hands itself and slamInSeconds to ScareManager after each
 * opening callback.
 */
using UnityEngine;

public class RoomDoorControl : DoorBase
{
	public bool slamClose = false;
	public float slamInSeconds = 30f;
	
	protected override void OpenedDoorCallback()
	{
		base.OpenedDoorCallback();

		if(!slamClose)
			return;
		
		if(ScareManager.Instance)
			ScareManager.Instance.SetThisDoorToSlam(this, slamInSeconds);
			
	}
}
