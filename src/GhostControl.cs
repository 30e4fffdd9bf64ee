using UnityEngine;

public class GhostControl : vp_Interactable
{
	public Flags.Orphan orphan;
	public Flags.Movie movie;
	public Flags.ToyType onlyIfCarryingThis = Flags.ToyType.None;

	public override bool TryInteract(vp_FPPlayerEventHandler player)
	{
		if (done)
		{
			return false;
		}

		//turn off any portraits playing so the audio doesn't get garbled
		if (GameStateManager.Instance != null && GameStateManager.Instance.portraitCurrentlyPlaying != null)
		{
			GameStateManager.Instance.portraitCurrentlyPlaying.SendMessage("HardStopAudio");
		}

		//check for the setting
		if (onlyIfCarryingThis == Flags.ToyType.None)
		{
			PlayMovieNow();
		}
		else if (onlyIfCarryingThis == PlayerManagerMk2.Instance.toyHeld)
		{
			PlayMovieNow();
		}

		return true;
	}

	// Marked done only when the film plays, so a ghost waiting for a toy tries again.
	void PlayMovieNow()
	{
		done = true;
		SaveState();
		MovieManagerMk2.Instance.PlayThisMovie(orphan, movie);
	}

	public virtual void ShowGhostClip()
	{
		PlayerManagerMk2.Instance.PhoneArmFinishedMoving -= ShowGhostClip;
		PrepForMovie();
	}

	protected virtual void PrepForMovie()
	{
		PlayerManagerMk2.Instance.phoneInHand.GhostAppeared();

		MovieManagerMk2.Instance.OnFinishedMovie += WaitForGhostToFinish;
	}

	void WaitForGhostToFinish()
	{
		MovieManagerMk2.Instance.OnFinishedMovie -= WaitForGhostToFinish;
	}

	//start the warnings BEFORE the ghost appears
	public void PlayAudioCue()
	{
		Debug.Log("Play Ghost Audio Cue Now");
	}

}
