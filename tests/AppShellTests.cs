/*
 * Drives the application shell through the GameTest helpers. Each test boots to the menu, or on
 * into the world, then loads levels, pauses, quits or fades audio. It then checks scene names,
 * fade alpha, time scale, audio and GUI labels after fixed waits on the Host clock. A check just
 * before and one just after an expected moment pin its timing. The tests read the AppManager,
 * LevelManager, UiManager and AudioManager singletons across scene loads, and PlayerPrefs for the
 * saved game.
 */
using UnityEngine;
using Xunit;

public class AppShellTests : GameTest
{
	[Fact]
	public void LoadLevelNowFadesToBlackBeforeLoading()
	{
		ToMenu();
		LevelManager.Instance.LoadLevelNow(Flags.Levels.Gallery);
		// At 0.2 s the fade is only partway, so the menu is still loaded and alpha lies between
		// 0.1 and 0.9; by 0.7 s the gallery has replaced it.
		Host.Wait(0.2f);
		Assert.Equal("01-MainMenu", Application.loadedLevelName);
		Assert.InRange(AppManager.Instance.fadeAlpha, 0.1f, 0.9f);
		Host.Wait(0.5f);
		Assert.Equal("03-Gallery", Application.loadedLevelName);
	}

	[Fact]
	public void TheWorldSetLoadsEverySceneShowingOneDotEach()
	{
		ToMenu();
		LevelManager.Instance.LoadLevelNow(Flags.Levels.World);
		int dots = 0;
		// Polls up to 100 frames and stops at the first frame with any "." label, so the count is
		// taken as soon as the dots are drawn; two are expected.
		for (int i = 0; i < 100 && dots == 0; i++)
		{
			Runner.Frame();
			dots = GUI.labels.FindAll(l => l == ".").Count;
		}
		Assert.Equal(2, dots);
		// The loading screen has to draw with the UI manager's skin, compared by reference.
		Assert.Same(UiManager.Instance.uiSkin, GUI.skin);
		Host.Wait(1f);
		// One second later the dots are gone and objects from both world scenes exist.
		Assert.DoesNotContain(".", GUI.labels);
		Assert.NotNull(Named("WorldControl"));
		Assert.NotNull(Named("Teddy"));
	}

	[Fact]
	public void PauseStopsTheGameAndItsFilmUnderTheMenuWhichResumesOrEndsTheGame()
	{
		ToWorld();
		AudioSource ambience = Named<AudioSource>("Ambience");
		Transform huntsman = Named("Huntsman").transform;
		GUITexture screen = Named<GUITexture>("MovieScreen");
		Assert.True(ambience.isPlaying);
		// Taking the teddy to the ghost starts its film before the pause, so the pause has a
		// running film to stop.
		Do("interact Teddy", "interact AgnesGhost", "press Pause");
		// The huntsman's position is kept so that motion while paused would show up as a changed
		// position after the 5 s wait.
		Vector3 at = huntsman.position;
		Assert.True(AppManager.Instance.gamePaused);
		Assert.True(UiManager.Instance.inGameMenu.activeSelf);
		Assert.False(ambience.isPlaying);
		Do("wait 5");
		Assert.Equal(at, huntsman.position);
		Assert.True(screen.enabled);
		Assert.False(((MovieTexture)screen.texture).isPlaying);
		Do("click Resume", "wait 1");
		Assert.False(AppManager.Instance.gamePaused);
		Assert.False(UiManager.Instance.inGameMenu.activeSelf);
		Assert.True(ambience.isPlaying);
		Assert.NotEqual(at, huntsman.position);
		Assert.True(((MovieTexture)screen.texture).isPlaying);
		// The film ends within 2 s of the resume, and its screen turns off.
		Do("wait 2");
		Assert.False(screen.enabled);
		Do("press Pause", "click MainMenu");
		// Leaving through the main menu saves first; the saved string must name the portrait.
		Assert.Contains("AgnesPortrait", PlayerPrefs.GetString("SavedGame"));
		Host.Wait(1f);
		Assert.Equal("01-MainMenu", Application.loadedLevelName);
		Assert.False(AppManager.Instance.gamePaused);
		// Time scale must be back at 1 in the menu, so a pause is not carried out of the game.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AFilmPausedWhenTheGameIsLeftEndsSoTheNextGamesFilmsRun()
	{
		ToWorld();
		// The first film is left paused when the game is quit. In a second game the same film must
		// end within 3.1 s and clear fullscreen.
		Do("interact Teddy", "interact AgnesGhost", "press Pause", "click MainMenu", "wait 3", "click Play", "wait 4",
			"interact Teddy", "interact AgnesGhost", "wait 3.1");
		Assert.False(Named<GUITexture>("MovieScreen").enabled);
		Assert.False(PlayerManagerMk2.Instance.fullscreen);
	}

	[Fact]
	public void PauseIsRefusedWhileALevelLoads()
	{
		ToMenu();
		// 1.5 s after Play the world is still loading (ToWorld waits 4 s), so this press must be
		// ignored; once the world is up a press is accepted.
		Do("click Play", "wait 1.5", "press Pause", "wait 3");
		Assert.Equal("02-World", Application.loadedLevelName);
		Assert.False(AppManager.Instance.gamePaused);
		Assert.Equal(1f, Time.timeScale);
		Do("press Pause");
		Assert.True(AppManager.Instance.gamePaused);
	}

	[Fact]
	public void PauseStillPausesTheAmbienceInASecondGame()
	{
		ToWorld();
		Do("press Pause", "click MainMenu", "wait 3", "click Play", "wait 4", "press Pause");
		Assert.True(UiManager.Instance.inGameMenu.activeSelf);
		Assert.False(Named<AudioSource>("Ambience").isPlaying);
	}

	[Fact]
	public void GameOverIsRaisedOnceWhenItBecomesTrue()
	{
		ToMenu();
		int raised = 0;
		// The event counts false-to-true changes: setting true twice raises it once, and only
		// after a reset to false does true raise it again.
		AppManager.Instance.OnGameOver += () => raised++;
		AppManager.Instance.GAMEOVER = true;
		AppManager.Instance.GAMEOVER = true;
		Assert.Equal(1, raised);
		AppManager.Instance.GAMEOVER = false;
		AppManager.Instance.GAMEOVER = true;
		Assert.Equal(2, raised);
	}

	[Fact]
	public void FadeOutAudioChannelFadesStopsAndTells()
	{
		ToMenu();
		AudioSource music = AudioManager.Instance.audioSrc;
		bool done = false;
		AudioManager.Instance.FadeOutAudioChannelComplete += () => done = true;
		// The fade reaches zero between 0.5 s and 1.1 s: at 0.5 s the volume is near half, still
		// playing and not reported; by 1.1 s it is silent, stopped and the completion event has
		// fired.
		AudioManager.Instance.StartCoroutine(AudioManager.Instance.FadeOutAudioChannel(music, false));
		Host.Wait(0.5f);
		Assert.InRange(music.volume, 0.4f, 0.6f);
		Assert.True(music.isPlaying);
		Assert.False(done);
		Host.Wait(0.6f);
		Assert.Equal(0f, music.volume);
		Assert.False(music.isPlaying);
		Assert.True(done);
	}

	[Fact]
	public void QuitFadesThenQuits()
	{
		ToMenu();
		Do("click Quit");
		// The quit waits for the fade: not requested at once, but after 1 s the screen is fully
		// black and the quit is requested.
		Assert.False(Runner.quitRequested);
		Host.Wait(1f);
		Assert.Equal(1f, AppManager.Instance.fadeAlpha);
		Assert.True(Runner.quitRequested);
	}

	[Fact]
	public void GameOverAfterALosePlaysTheLoseMusicThenReturnsToTheMenu()
	{
		ToMenu();
		// The lose state is set before loading GameOver; the level then has to pick the lose
		// music.
		AppManager.Instance.endGameState = Flags.EndGame.Lose;
		LevelManager.Instance.LoadLevelNow(Flags.Levels.GameOver);
		Host.Wait(2f);
		Assert.Equal("04-GameOver", Application.loadedLevelName);
		Assert.Equal("lose music", AudioManager.Instance.audioSrc.clip.name);
		Assert.True(AudioManager.Instance.audioSrc.isPlaying);
		// At 2 s the music is still fading in; by 7.5 s it is at master volume, and by 9.5 s the
		// menu is back.
		Assert.InRange(AudioManager.Instance.audioSrc.volume, 0.2f, 0.8f);
		Host.Wait(5.5f);
		Assert.Equal("04-GameOver", Application.loadedLevelName);
		Assert.Equal(AppManager.Instance.pprefsMasterVolume, AudioManager.Instance.audioSrc.volume);
		Host.Wait(2f);
		Assert.Equal("01-MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheLoseMoviePlaysItsFilmThenLoadsGameOver()
	{
		// The film's level started alone, with no AppManager ever made in this process.
		typeof(AppManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		// Started directly, with the AppManager instance cleared, the film must still be playing
		// after 0.1 s.
		Application.LoadLevel("05-LoseMovie");
		Runner.Run(0.1f);
		Assert.True(Named<PlayMovie>("LoseMovieControl").movTexture.isPlaying);

		// The normal route: at 2 s film and sound are playing, at 6.5 s the movie level remains,
		// and by 7.5 s GameOver is loaded.
		ToMenu();
		LevelManager.Instance.LoadLevelNow(Flags.Levels.LoseMovie);
		Host.Wait(2f);
		PlayMovie film = Named<PlayMovie>("LoseMovieControl");
		Assert.True(film.movTexture.isPlaying);
		Assert.True(film.audio.isPlaying);
		Host.Wait(4.5f);
		Assert.Equal("05-LoseMovie", Application.loadedLevelName);
		Host.Wait(1f);
		Assert.Equal("04-GameOver", Application.loadedLevelName);
	}

	[Fact]
	public void AutoLoadMainMenuAfterDelayReturnsToTheMenu()
	{
		ToMenu();
		LevelManager.Instance.LoadLevelNow(Flags.Levels.Gallery);
		Host.Wait(1f);
		// The LevelControl wakes in the gallery at 1 s; 4 s later the gallery remains and 5 s
		// later the menu has loaded.
		AddScene(() => new GameObject("Auto").AddComponent<LevelControl>().autoLoadMainMenuAfterDelay = true);
		Host.Wait(4f);
		Assert.Equal("03-Gallery", Application.loadedLevelName);
		Host.Wait(1f);
		Assert.Equal("01-MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelCleanUpDestroysItsListAndItself()
	{
		// One frame is enough for LevelCleanUp to destroy every listed object and its own object.
		AddScene(() => new GameObject("Cleaner").AddComponent<LevelCleanUp>().deleteOnAwake = new GameObject[] { new GameObject("Junk") });
		Runner.Frame();
		Assert.Null(Named("Junk"));
		Assert.Null(Named("Cleaner"));
	}
}
