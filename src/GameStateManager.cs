using UnityEngine;
using System.Collections;

[System.Serializable]
public class WinSequence
{
	public Flags.Movie name;
	public Flags.Orphan orphan;
	public float timing;
}

/// <summary>
/// Single scene-wide instance. It counts returned toys, triggers the Huntsman and runs the win
/// sequence.
/// </summary>
public class GameStateManager : MonoBehaviour
{
	public delegate void OrphanEvent(Flags.ToyType toy, Flags.Orphan orphan);
	public OrphanEvent OnToyDropped;
	public OrphanEvent OnToyPickedUp;
	public OrphanEvent OnRightToyReturned;
	public OrphanEvent OnWrongToyReturned;

	static GameStateManager instance;
	public int totalToysReturned;
	public int totalToysToReturn = 2;
	public int toysRequiredForHuntsmanInMaze = 1;
	public int toysRequiredForHuntingInHouse = 3; // how many toys needed before we should find the Huntsman
	public GameObject finishGameTrigger; //put the trigger to start the win zapping timer inside the cot
	public GameObject portraitCurrentlyPlaying; //stop the audio when a player is chased or UC mov plays
	public bool winStateInPlay;
	public WinSequence[] winSequence;

	int movIdx;

	public static GameStateManager Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake ()
	{
		// A second instance does not replace the first, but it still runs the line below on its
		// own trigger.
		if (instance == null)
		{
			instance = this;
		}

		finishGameTrigger.SetActive(false); //turn off the finish trigger until the game is won!
	}

	public void Setup()
	{
		//check if there was a prev state if there was overwrite the defaultss
		LoadState();
	}

	public void NewGame()
	{
		totalToysReturned = 0;
		movIdx = 0;
		winStateInPlay = false;
		portraitCurrentlyPlaying = null;
		finishGameTrigger.SetActive(false);
	}

	public void DoToyDropped(Flags.ToyType toy, Flags.Orphan orphan)
	{
		if (winStateInPlay)
		{
			return;
		}

		if (OnToyDropped != null)
		{
			OnToyDropped(toy, orphan);
		}
	}

	public void DoToyPickedUp(Flags.ToyType toy, Flags.Orphan orphan)
	{
		if (winStateInPlay)
		{
			return;
		}

		if (OnToyPickedUp != null)
		{
			OnToyPickedUp(toy, orphan);
		}
	}

	public void DoRightToyReturned(Flags.ToyType toy, Flags.Orphan orphan)
	{
		//check if in win state
		if (winStateInPlay)
		{
			return;
		}

		//increment the number of orphans returned
		totalToysReturned += 1;

		//save
		SaveState();

		//check if the user has won the game
		if (totalToysReturned >= totalToysToReturn)
		{
			GameWon();
		}
		else if (totalToysReturned == toysRequiredForHuntsmanInMaze)
		{
			Debug.Log("Start Huntsman in maze!");
			HuntsmanManager.Instance.PatrolMaze(true);
		}
		else if (OnRightToyReturned != null)
		{
			OnRightToyReturned(toy, orphan);
		}
	}

	public void DoWrongToyReturned(Flags.ToyType toy, Flags.Orphan orphan)
	{
		//check if in win state
		if (winStateInPlay)
		{
			return;
		}

		Debug.Log("Wrong Item Returned!");
		
		if (OnWrongToyReturned != null)
		{
			OnWrongToyReturned(toy, orphan);
		}
	}

	void PlayerAtCar() //player has entered the trigger near the getaway car
	{
		AppManager.Instance.endGameState = Flags.EndGame.Win;
		//kill any ghost warnings that may be playing
		StopAllCoroutines();
		
		//activate the win music
		AppManager.Instance.GAMEOVER = true;
		AudioClip winMusicAC = AudioManager.Instance.ReturnMusic(Flags.MusicType.GameOverWin);
		AudioManager.Instance.LoadClipReadyToPlay(winMusicAC, false);
		AudioManager.Instance.audioSrc.volume = AppManager.Instance.pprefsMasterVolume;
		AudioManager.Instance.Play();

		//fade player out
		PlayerManagerMk2.Instance.DoWinFade();

	}

	public void PlayerEnteredTheMaze()
	{
		Debug.Log("Entering maze");
	}

	public void PlayerExitedTheMaze()
	{
		Debug.Log("Exiting maze");
	}

	/// <summary>
	/// Starts the chain of ghost films at winSequence[movIdx]. winSequence needs at least one
	/// entry.
	/// </summary>
	public void GameWon()
	{
		finishGameTrigger.SetActive(true);

		winStateInPlay = true;

		//make the music more exciting!
		AudioManager.Instance.PlayMusic(Flags.MusicType.WonGame, false);

		WinSequence ws = winSequence[movIdx];
		StartCoroutine ( StartPlayingWarningVideos(ws.timing, ws.name, ws.orphan));
		movIdx += 1;
	}

	/// <summary>
	/// Each film is queued once the one before it has been shown, so the timings add up one after
	/// another rather than all counting from the win.
	/// </summary>
	IEnumerator StartPlayingWarningVideos(float time, Flags.Movie mov, Flags.Orphan orphan)
	{
		yield return new WaitForSeconds(time);
		MovieManagerMk2.Instance.PlayThisMovie(orphan, mov);
		
		//start the next ghost, if any are left
		if (movIdx < winSequence.Length)
		{
			WinSequence ws = winSequence[movIdx];
			StartCoroutine ( StartPlayingWarningVideos(ws.timing, ws.name, ws.orphan));
			movIdx += 1;
		}
	}



	/* ----------------------------------------------------------------------------
 * 
 * S A V E & L O A D 
 * 
 * ----------------------------------------------------------------------------*/
	void SaveState()
	{
		if (!SavedGamesManager.Instance) //check to see if we're in editor on prefab without anything attached
		{
			return;
		}

		SavedGamesManager.Instance.SaveIntState(this.gameObject.name, totalToysReturned);
	}

	void LoadState()
	{
		if (!SavedGamesManager.Instance) //check to see if we're in editor on prefab without anything attached
		{
			return;
		}

		if (SavedGamesManager.Instance.previousGameState == null)
		{
			//nothing to load
			return;
		}

		//only modify values if theyre're already in the save state
		if (SavedGamesManager.Instance.previousGameState[this.gameObject.name] != null)
		{
			totalToysReturned = SavedGamesManager.Instance.previousGameState[this.gameObject.name]["int"].AsInt;
		
			//resave incase we loaded empty
			SaveState();
		}
	}


}
