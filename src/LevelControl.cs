/*
 * Runs once per scene load as a coroutine. It sets the global UI camera for the scene, arms input
 * acceptance for when the transition calls back, fades from black, and after a second starts the
 * scene's music or flow. The game-over scene returns to the main menu 1.5 s before its clip ends;
 * other scenes can return after three seconds.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour
{
	public bool 		autoLoadMainMenuAfterDelay;
	public bool			acceptUserInputOnLoad = true;
	public bool			isMainGameWorld;

	private float	timedDelay;

	System.Collections.IEnumerator Start() 
	{
		// Gives the app manager one frame to appear; it waits no longer.
		if(AppManager.Instance == null)
		{
			yield return null;
		}
		
		// If world -- the world control singleton disables/enables the cams at necessary times
		if(!isMainGameWorld)
		{
			if(AppManager.Instance)
			{
				AppManager.Instance.EnableGlobalUiCam();
			}
		}
		else // Enable world
		{
			if(AppManager.Instance)
			{
				AppManager.Instance.DisableGlobalUiCam();
			}
		}
		
		// when the transition completes, make the callback to enable clicking
		if(acceptUserInputOnLoad == true)
		{
			// Assigning replaces any callback stored earlier in this static field.
			AppManager.callbackDelegate = () => {
				AcceptUserInput();
			};
		}
		
		// setting this will fade in the level
		if(AppManager.Instance)
		{
			AppManager.Instance.FadeFromBlack();
		}
		
		yield return new WaitForSeconds(1);
		
		// In the main world this only waits one more frame; the code below still runs.
		if(isMainGameWorld) // world handles music
			yield return null;
		
		AppManager.Instance.GAMEOVER = false;
		
		if(LevelManager.Instance.currentLoadedLevel == Flags.Levels.MainMenu)
		{
			if(AudioManager.Instance)
			{
				AudioClip mainMenu = AudioManager.Instance.ReturnMusic(Flags.MusicType.MainMenu);
				AudioManager.Instance.LoadClipReadyToPlay(mainMenu, true);
			}
			
			PlayMusic();
		}
		else if(LevelManager.Instance.currentLoadedLevel == Flags.Levels.GameOver)
		{
			AudioClip ac;
			
			if(AppManager.Instance.endGameState == Flags.EndGame.Lose)
			{
				ac = AudioManager.Instance.ReturnMusic(Flags.MusicType.GameOverLose);
				
				if(AudioManager.Instance)
				{
					AudioManager.Instance.LoadClipReadyToPlay(ac, false);
				}
				
				PlayMusic();
			}
			else
			{
				ac = AudioManager.Instance.ReturnMusic(Flags.MusicType.GameOverWin);
			}

			// Both the win and lose branches set the clip, so the delay can use it: a 10 s clip
			// returns to the menu after 8.5 s.
			timedDelay = ac.length - 1.5f;
			StartCoroutine(DelayToMainMenu());
		}
		else if(LevelManager.Instance.currentLoadedLevel == Flags.Levels.LoseMovie)
		{
			BroadcastMessage("PlayTheMovie", SendMessageOptions.DontRequireReceiver);
		}
		
		if(autoLoadMainMenuAfterDelay)
		{
			StartCoroutine(LoadMainMenu());
		}
	}
	
	System.Collections.IEnumerator LoadMainMenu()
	{
		yield return new WaitForSeconds(3);
		
		LevelManager.Instance.LoadLevelNow(Flags.Levels.MainMenu);
	}
	
	void AcceptUserInput()
	{
		UiManager.Instance.CheckForUserInput = true;
	}
	
	private void PlayMusic()
	{
		if(AudioManager.Instance)
		{
			AudioManager.Instance.Play();
			StartCoroutine(AudioManager.Instance.FadeUpCurrentPlaying(AppManager.Instance.pprefsMasterVolume)); 
		}
	}
	
	System.Collections.IEnumerator DelayToMainMenu()
	{
		yield return new WaitForSeconds(timedDelay);
		UiManager.Instance.BackToMainMenu();
	}
}
