/*
 * Follows boot into the menu and Play into the world. After the 3 s boot the menu must show the
 * cursor, take input and play menu music at master volume. Play must wipe the saved game, fade out
 * and load the world.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootLoadsTheMenuWhichFadesInPlaysMusicAndTakesInput()
	{
		// The cursor is hidden first, so the later check proves the menu turns it on.
		Screen.showCursor = false;
		ToMenu();

		Assert.Equal("01-MainMenu", Application.loadedLevelName);
		Assert.True(UiManager.Instance.CheckForUserInput);
		Assert.Equal("menu music", AudioManager.Instance.audioSrc.clip.name);
		Assert.True(AudioManager.Instance.audioSrc.isPlaying);
		Assert.Equal(AppManager.Instance.pprefsMasterVolume, AudioManager.Instance.audioSrc.volume);
		Assert.True(Screen.showCursor);
		Assert.Equal(Vector3.zero, Named("Phone").transform.position);
	}

	[Fact]
	public void PlayStartsAFreshGameAndLoadsTheWorldOnceThePhoneIsAway()
	{
		ToMenu();
		// A state is saved and reloaded so Play has something to wipe: afterwards the previous
		// state is null and the stored save is "{}".
		SavedGamesManager.Instance.SaveIntState("App", 1);
		SavedGamesManager.Instance.LoadSaveData();
		Do("click Play", "wait 0.5");

		// At 0.5 s the music is silent and the menu still loaded; by 4 s the world is up and the
		// fade is clear.
		Assert.Equal(0f, AudioManager.Instance.audioSrc.volume);
		Assert.Equal("01-MainMenu", Application.loadedLevelName);
		Assert.False(Screen.showCursor);
		Assert.Null(SavedGamesManager.Instance.previousGameState);
		Assert.Equal("{}", PlayerPrefs.GetString("SavedGame"));

		Do("wait 3.5");
		Assert.False(AudioManager.Instance.audioSrc.isPlaying);
		Assert.Equal(Flags.Levels.World, LevelManager.Instance.currentLoadedLevel);
		Assert.NotNull(Named("Player"));
		Assert.NotNull(Named("Teddy"));
		Assert.Equal(0f, AppManager.Instance.fadeAlpha);
	}
}
