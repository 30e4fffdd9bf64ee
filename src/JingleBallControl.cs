/*
 * When its ghost audio plays, eases the ball to rollToHere over timer seconds with iTween while
 * Update spins it each frame. On completion iTween calls StopBall, which stops the spin and audio,
 * enables the pickup, saves state and removes this component.
 */
using UnityEngine;

public class JingleBallControl : GhostAction
{
	public Transform rollToHere;
	public float ballTurningSpeed = 10;
	public PickupControl puc;
	private bool rollBall;
	public float timer = 5;
	
	public override void PlayAudio()
	{
		base.PlayAudio();
		
		rollBall = true;
		StartBallRolling();
	}
	
	private void StartBallRolling()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", rollToHere.position, "time", timer, "oncomplete", "StopBall", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuad)); 
	}
	
	
	
	void Update()
	{
		if(rollBall == false)
			return;

		transform.Rotate(Vector3.left * ballTurningSpeed);
	}
	
	void StopBall()
	{
		rollBall = false;
		audio.Stop();
		puc.enabled = true;
		SendMessage("SaveState");
		Destroy(this);
	}
	
	void CleanUp()
	{
		Destroy(this);
	}
}
