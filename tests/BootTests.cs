using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootLoadsTheMenuWhichFadesInPlaysMusicAndTakesInput()
	{
		ToMenu();

		Assert.Equal("01-MainMenu", Application.loadedLevelName);
		Assert.True(UiManager.Instance.CheckForUserInput);
		Assert.Equal("menu music", AudioManager.Instance.audioSrc.clip.name);
		Assert.True(AudioManager.Instance.audioSrc.isPlaying);
		Assert.Equal(AppManager.Instance.pprefsMasterVolume, AudioManager.Instance.audioSrc.volume);
		Assert.True(Screen.showCursor);
		Assert.Equal(Vector3.zero, Named("Phone").transform.position);
	}
}
