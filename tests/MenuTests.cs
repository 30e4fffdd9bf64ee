/*
 * Clicks through the phone main menu. It checks how the pages switch, that skin, sex and tattoo
 * settings are kept across a restart and pick the arm shown in play, that the gallery and credits
 * scenes return to 01-MainMenu, and that a play-audio button ducks the menu music.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void ControlsThenBackSwitchesThePhonePages()
	{
		ToMenu();
		PhoneMenuControl pmc = Named<PhoneMenuControl>("Menu");
		// Controls swaps the settings widgets for the controls widgets and Back swaps them again.
		// The main dialog stays visible throughout.
		Do("click Controls");
		Assert.True(pmc.controlsWidgets[0].activeSelf);
		Assert.False(pmc.settingsWidgets[0].activeSelf);
		Assert.True(pmc.mainDialogWidgets[0].activeSelf);
		Do("click Back");
		Assert.False(pmc.controlsWidgets[0].activeSelf);
		Assert.True(pmc.settingsWidgets[0].activeSelf);
		Assert.True(pmc.mainDialogWidgets[0].activeSelf);
	}

	[Fact]
	public void SettingsToggleSkinTheMenuAndArmsAndAreKept()
	{
		ToMenu();
		Material skin = Named<PhoneSkinControl>("Phone").phoneSkin;
		Assert.Equal("standard skin", skin.mainTexture.name);
		Do("click Tech");
		Assert.Equal("tech skin", skin.mainTexture.name);
		Do("click Standard");
		Assert.Equal("standard skin", skin.mainTexture.name);
		// Sex sets pprefsSex to 1 and shows the SexOff sprite. Tatts flips pprefsTattoos 0 to 1 to
		// 0 to 1 before the restart, so 1 is the value that must be kept.
		Do("click Sex", "click Tatts", "click Pink");
		Assert.Equal(1, AppManager.Instance.pprefsSex);
		Assert.Equal("SexOff", Named("Sex").GetComponentInChildren<UISprite>().spriteName);
		Assert.Equal(1, AppManager.Instance.pprefsTattoos);
		Do("click Tatts");
		Assert.Equal(0, AppManager.Instance.pprefsTattoos);
		Do("click Tatts");
		Restart();
		ToMenu();
		Assert.Equal("pink skin", Named<PhoneSkinControl>("Phone").phoneSkin.mainTexture.name);
		Assert.Equal(1, AppManager.Instance.pprefsTattoos);
		// With pprefsSex at 1 the female arm is shown and no male arm exists. Going back to the
		// menu and clicking Sex gives 0 and the male arm.
		Do("click Play", "wait 4");
		Assert.True(Named("FemaleArm").activeSelf);
		Assert.Null(Named("MaleArm"));
		Do("press Pause", "click MainMenu", "wait 3", "click Sex", "click Play", "wait 4");
		Assert.Equal(0, AppManager.Instance.pprefsSex);
		Assert.True(Named("MaleArm").activeSelf);
	}

	[Fact]
	public void GalleryPlaysOnePortraitAtATimeAndBackStopsIt()
	{
		ToMenu();
		Do("click Gallery", "wait 2");
		Assert.Equal("03-Gallery", Application.loadedLevelName);
		// The menu music is at 0 in the gallery. Clicking a second portrait stops the first, and
		// Back stops the one playing before returning to the menu.
		Assert.Equal(0f, AudioManager.Instance.audioSrc.volume);
		AudioSource agnes = Named<AudioSource>("AgnesPortrait"), bertie = Named<AudioSource>("BertiePortrait");
		Do("click AgnesPortrait", "wait 1");
		Assert.True(agnes.isPlaying);
		Do("click BertiePortrait");
		Assert.False(agnes.isPlaying);
		Assert.True(bertie.isPlaying);
		Do("click Back");
		Assert.False(bertie.isPlaying);
		Host.Wait(1f);
		Assert.Equal("01-MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsReturnToTheMenuAfterTheMusicDelay()
	{
		ToMenu();
		Do("click Credits", "wait 2");
		Assert.Equal("04-GameOver", Application.loadedLevelName);
		// The credits scene silences the music and returns to the main menu once about 8 s have
		// passed.
		Assert.Equal(0f, AudioManager.Instance.audioSrc.volume);
		Do("wait 5");
		Host.Wait(3f);
		Assert.Equal("01-MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PlayAudioButtonDucksTheMusicAndPlaysThenPauses()
	{
		ToMenu();
		AudioSource voice = null;
		AddScene(() =>
		{
			GameObject go = new GameObject("Listen");
			new GameObject("Sprite").AddComponent<UISprite>().transform.parent = go.transform;
			voice = go.AddComponent<AudioSource>();
			voice.playOnAwake = false;
			voice.clip = new AudioClip("story", 30f);
			go.AddComponent<PlayAudioButton>().onState = "Paused";
		});
		AudioSource music = AudioManager.Instance.audioSrc;
		// The first click plays and ducks the music to 0. The second click pauses, shows the
		// Paused sprite and raises the music to 0.3 to 0.5 in 0.2 s. The third click ducks it
		// again. The fourth click brings it back to pprefsMasterVolume within 0.6 s.
		Do("click Listen", "wait 1");
		Assert.True(voice.isPlaying);
		Assert.Equal(0f, music.volume);
		Do("click Listen", "wait 0.2");
		Assert.False(voice.isPlaying);
		Assert.Equal("Paused", Named("Listen").GetComponentInChildren<UISprite>().spriteName);
		Assert.InRange(music.volume, 0.3f, 0.5f);
		Do("click Listen", "wait 0.5");
		Assert.Equal(0f, music.volume);
		Do("click Listen", "wait 0.6");
		Assert.Equal(AppManager.Instance.pprefsMasterVolume, music.volume);
	}
}
