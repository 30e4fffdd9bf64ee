/*
 * Plays the game from the player's side. It covers carrying toys to graves and the films that
 * follow, losing to the huntsman's zap or touch, the torch, the camera's look-at messages to
 * tagged objects, and page films. Heard records those messages. Pm and Gsm are short names for the
 * player and game state singletons, and Film reads the name of the texture now on MovieScreen.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	/// <summary>
	/// Its methods are private, so they are reached only by name as Unity messages. Each one
	/// appends its name so that tests can check both order and count.
	/// </summary>
	public class Heard : MonoBehaviour
	{
		public List<string> said = new List<string>();

		void Interact() { said.Add("Interact"); }
		void InteractOff() { said.Add("InteractOff"); }
		void HiLight() { said.Add("HiLight"); }
		void HiLightOff() { said.Add("HiLightOff"); }
	}

	static PlayerManagerMk2 Pm { get { return PlayerManagerMk2.Instance; } }
	static GameStateManager Gsm { get { return GameStateManager.Instance; } }

	static string Film()
	{
		return Named<MovieControl>("MovieScreen").screen.texture.name;
	}

	[Fact]
	public void ToysReturnedToTheirGravesWinTheGame()
	{
		ToWorld();
		int ended = 0;
		// Counts how many times OnFinishedMovie fires.
		MovieManagerMk2.Instance.OnFinishedMovie += () => ended++;

		Do("interact Teddy");
		// With the default sex setting, the held toy hangs from the male pivot. Picking it up also
		// shows Agnes's ghost and starts the hunt in the maze.
		Assert.Same(Named("ToyPivotM").transform, Named("Teddy").transform.parent);
		Assert.Equal(Flags.ToyType.Teddy, Pm.toyHeld);
		Assert.True(Named("AgnesGhost").activeSelf);
		Assert.Null(Named("BertieGhost"));
		Assert.True(HuntsmanManager.Instance.hunting);
		Assert.True(HuntsmanManager.Instance.inMaze);

		// Teddy dropped at (20, 10) counts as a return and plays Agnes's RightToy film full
		// screen. The film ends after 3 s and fires OnFinishedMovie once.
		Do("move 20 0.9 10", "press Drop");
		Assert.Equal(1, Gsm.totalToysReturned);
		Assert.Equal("Agnes RightToy film", Film());
		Assert.True(Named<MovieControl>("MovieScreen").screen.enabled);
		Assert.True(Pm.fullscreen);
		Do("wait 3");
		Assert.False(Pm.fullscreen);
		Assert.Equal(1, ended);

		// The second return, Doll at (20, -10), turns on the finish trigger. Warning films for
		// Agnes and then Bertie follow at 1 s steps.
		Do("interact Doll", "move 20 0.9 -10", "press Drop");
		Assert.Equal(2, Gsm.totalToysReturned);
		Assert.Equal("Bertie RightToy film", Film());
		Assert.True(Gsm.finishGameTrigger.activeSelf);
		Do("wait 1");
		Assert.Equal("Agnes Warning film", Film());
		Do("wait 1");
		Assert.Equal("Bertie Warning film", Film());

		// Entering the finish point at (30, 30) wins and plays the win music. The game over scene
		// loads after 2 s and the menu after 8 s more.
		Do("wait 4", "move 30 0.9 30");
		Assert.Equal(Flags.EndGame.Win, AppManager.Instance.endGameState);
		Assert.Equal("win music", AudioManager.Instance.audioSrc.clip.name);
		Assert.True(AudioManager.Instance.audioSrc.isPlaying);
		Do("wait 2");
		Assert.Equal("04-GameOver", Application.loadedLevelName);
		Do("wait 8");
		Assert.Equal("01-MainMenu", Application.loadedLevelName);

		// In a replay from the menu, entering the finish point while Agnes's warning is showing
		// must leave that film on screen 1.5 s later.
		Do("wait 3", "click Play", "wait 4", "interact Teddy", "move 20 0.9 10", "press Drop", "wait 3",
			"interact Doll", "move 20 0.9 -10", "press Drop", "wait 1");
		Assert.Equal("Agnes Warning film", Film());
		Do("move 30 0.9 30", "wait 1.5");
		Assert.Equal("Agnes Warning film", Film());
	}

	[Fact]
	public void OneToyAtATimeAndAWrongGraveDoesNotCount()
	{
		ToMenu();
		AppManager.Instance.pprefsSex = (int)Flags.Sex.Female;
		Do("click Play", "wait 4", "interact Teddy");
		Assert.Same(Named("ToyPivotF").transform, Named("Teddy").transform.parent);
		// While Teddy is held, the Doll refuses to be taken and keeps no parent.
		Assert.False(Named<PickupControl>("Doll").TryInteract(null));
		Assert.Null(Named("Doll").transform.parent);
		Assert.Equal(Flags.ToyType.Teddy, Pm.toyHeld);

		// Teddy dropped at Bertie's grave lands at height 0.25. It plays a WrongToy film and
		// leaves the returned count at 0.
		Do("move 20 0.9 -10", "press Drop");
		Assert.Equal(Flags.ToyType.None, Pm.toyHeld);
		Assert.Null(Named("Teddy").transform.parent);
		Assert.Equal(new Vector3(20f, 0.25f, -10f), Named("Teddy").transform.position);
		Assert.Equal("Bertie WrongToy film", Film());
		Assert.True(Pm.fullscreen);
		Assert.Equal(0, Gsm.totalToysReturned);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void HuntsmanZapsOrTouchKillThePlayer(bool touch)
	{
		ToWorld();
		GameObject bar = InGameUiManager.Instance.healthBar;
		if (touch)
		{
			// The touch case gives the huntsman a trigger and walks the player into it at x=-50,
			// which must end the game at once.
			Named("Huntsman").AddComponent<BoxCollider>().isTrigger = true;
			Do("move -50 0.9 10");
		}
		else
		{
			HuntsmanManager.Instance.idleZapping = true;
			// One second of zapping takes health from 100 to 90 and the bar scale to 0.9. Getting
			// away hides the bar but leaves health at 90.
			Pm.HuntsmanHasGotYouRunAway();
			Do("wait 1");
			Assert.True(bar.activeSelf);
			Assert.Equal(90f, Pm.health, 0);
			Assert.Equal(0.9f, Named("HealthBarFill").transform.localScale.x, 1);
			Pm.YouGotAwayFromHim();
			Do("wait 1");
			Assert.False(bar.activeSelf);
			Assert.Equal(90f, Pm.health, 0);
			Assert.False(AppManager.Instance.GAMEOVER);
			Pm.HuntsmanHasGotYouRunAway();
			// Zapped again from 90 at 10 per second, health runs out at 9 s. So the game is not
			// over at 8.9 s and is over by 9.1 s.
			Do("wait 8.9");
			Assert.False(AppManager.Instance.GAMEOVER);
			Do("wait 0.2");
		}
		Assert.Equal(Flags.EndGame.Lose, AppManager.Instance.endGameState);
		Assert.True(AppManager.Instance.GAMEOVER);
		Do("wait 1");
		Assert.Equal("05-LoseMovie", Application.loadedLevelName);
	}

	[Fact]
	public void TheZapEndsWhenTheHuntsmanStopsWaitingAndWalksOff()
	{
		ToWorld();
		Do("interact Teddy", "wait 6");
		Vector3 at = Named("Huntsman").transform.position;
		// The player stands 1.5 units from the waiting huntsman and is zapped. 10.5 s later the
		// bar is hidden and the game goes on, because the wait ended before health ran out.
		Move(Named("Player"), at.x - 1.5f, 0.9f, at.z);
		Assert.True(InGameUiManager.Instance.healthBar.activeSelf);

		Do("wait 10.5");
		Assert.False(InGameUiManager.Instance.healthBar.activeSelf);
		Assert.False(AppManager.Instance.GAMEOVER);
	}

	[Fact]
	public void TorchToggleSwitchesThePhoneLights()
	{
		ToWorld();
		Light torch = Named<Light>("Torch");
		Assert.False(torch.enabled);
		Do("press Torch Toggle");
		Assert.True(torch.enabled);
		Assert.True(Pm.isTorchOn);
		// Action4 pressed directly on the InControl device also toggles the torch, here back off.
		InControl.InputManager.ActiveDevice.Action4.Press();
		Runner.Frame();
		Assert.False(torch.enabled);
		Assert.False(Pm.isTorchOn);
	}

	[Fact]
	public void CameraTellsADoorOnceAndHiLightsAPropEveryFrame()
	{
		ToWorld();
		Heard door = null, prop = null;
		AddScene(() =>
		{
			// Things are placed at eye height: the door ahead on +z, the prop to the left at -x,
			// and an untagged object to the right.
			door = Thing("Door", 0f, 3f);
			prop = Thing("Prop", -3f, 0f);
			Thing("Untagged", 3f, 0f);
		});
		Runner.Run(0.1f);
		Assert.Equal(new[] { "Interact" }, door.said);

		// Turning to the untagged object only sends InteractOff to the door.
		Named("Player").transform.eulerAngles = new Vector3(0f, 90f, 0f);
		Runner.Run(0.1f);
		Assert.Equal(new[] { "Interact", "InteractOff" }, door.said);

		Named("Player").transform.eulerAngles = new Vector3(0f, -90f, 0f);
		Runner.Run(0.1f);
		// The prop gets HiLight each frame but Interact only once. Its first 6 entries are one
		// Interact and five HiLights, so GetRange(6) reads what came after.
		Assert.Equal(5, prop.said.FindAll(s => s == "HiLight").Count);
		Assert.Single(prop.said.FindAll(s => s == "Interact"));

		Named("Player").transform.eulerAngles = Vector3.zero;
		Runner.Run(0.1f);
		Assert.Equal(new[] { "HiLightOff", "InteractOff" }, prop.said.GetRange(6, prop.said.Count - 6));
		Assert.Equal(new[] { "Interact", "InteractOff", "Interact" }, door.said);

		Named("Player").transform.eulerAngles = new Vector3(0f, 180f, 0f);
		Runner.Run(0.1f);
		Assert.Equal(new[] { "Interact", "InteractOff", "Interact", "InteractOff" }, door.said);
	}

	/// <summary>
	/// Uses the tag as the name as well, so the test can find the object by the same string.
	/// </summary>
	static Heard Thing(string tag, float x, float z)
	{
		GameObject go = new GameObject(tag);
		go.tag = tag;
		go.transform.position = new Vector3(x, 2.5f, z);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<Heard>();
	}

	[Fact]
	public void PageFilmShowsEachPageThenHidesAndTellsTheFilmPlayer()
	{
		ToWorld();
		int ended = 0;
		MovieManagerMk2.Instance.OnFinishedMovie += () => ended++;
		MovieControl screen = Named<MovieControl>("MovieScreen");

		// Using the Bertie ghost while holding the Doll shows page 1 full screen with the pages
		// sound. Page 2 follows at 1 s, and the screen, sound and full screen all end by 3 s,
		// firing OnFinishedMovie once.
		Do("interact Doll", "interact BertieGhost");
		Assert.True(screen.screen.enabled);
		Assert.True(Pm.fullscreen);
		Assert.Equal("Bertie Ghost page 1", Film());
		Assert.Equal("Bertie Ghost pages sound", screen.audioSrc.clip.name);
		Assert.True(screen.audioSrc.isPlaying);
		Do("wait 1");
		Assert.Equal("Bertie Ghost page 2", Film());
		Assert.Equal(0, ended);
		Do("wait 2");
		Assert.False(screen.screen.enabled);
		Assert.False(screen.audioSrc.isPlaying);
		Assert.False(Pm.fullscreen);
		Assert.Equal(1, ended);
	}
}
