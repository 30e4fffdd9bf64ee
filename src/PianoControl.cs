using UnityEngine;

/// <summary>
/// Ghost event that plays its movie once, on the first interaction, and saves it as done.
/// </summary>
public class PianoControl : GhostControl {
	
	public override bool TryInteract(vp_FPPlayerEventHandler player) {
		if (done) {
			return false;	
		}
        //"play" a movie... they're running in the background anyway...
        done = true;
        SaveState();
        MovieManagerMk2.Instance.PlayThisMovie(orphan, movie);
        return true;
	}
}
