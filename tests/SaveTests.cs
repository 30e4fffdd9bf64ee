/*
 * Checks continuing a saved game. A partial run opens the front door, returns Teddy, drops the
 * Doll away from its grave and listens to Agnes's portrait for 3 s. The app is then restarted and
 * the world entered through Save, and the tests compare what was kept with what a fresh Play
 * resets.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	static void PlayPartWayThenContinue()
	{
		ToWorld();
		Do("interact FrontDoor", "wait 3", "interact Teddy", "move 20 0.9 10", "press Drop", "wait 4", "interact Doll", "move 10 0.9 0", "press Drop",
			"move 44 0.9 5", "interact AgnesPortrait", "wait 3", "move 0 0.9 0", "wait 2");
		Restart();
		ToWorld("Save");
		Do("wait 2");
	}

	[Fact]
	public void SaveContinuesTheKeptGame()
	{
		PlayPartWayThenContinue();
		Assert.True(Named<EntranceDoorControl>("FrontDoor").done);
		Assert.Equal(90f, Named("FrontDoor").transform.localEulerAngles.y, 3);
		Assert.Equal(1, GameStateManager.Instance.totalToysReturned);
		Assert.Equal(new Vector3(10f, 0.25f, 0f), Named("Doll").transform.position);
		// The portrait audio picks up from where it stopped, between 3 and 3.2 s in.
		Do("move 44 0.9 5", "interact AgnesPortrait");
		Assert.InRange(Named<AudioSource>("agnes(Clone)").time, 3f, 3.2f);
	}

	[Fact]
	public void PlayAfterAContinuedGameStartsClean()
	{
		PlayPartWayThenContinue();
		// Going back to the menu and pressing Play clears previousGameState and puts the door,
		// count and Doll back at their start.
		Do("press Pause", "click MainMenu", "wait 3", "click Play", "wait 6");
		Assert.Null(SavedGamesManager.Instance.previousGameState);
		Assert.False(Named<EntranceDoorControl>("FrontDoor").done);
		Assert.Equal(0, GameStateManager.Instance.totalToysReturned);
		Assert.Equal(new Vector3(5f, 0.25f, -10f), Named("Doll").transform.position);
	}

	[Fact]
	public void ASavedOriginIsIgnoredAndARepeatableObjectNeverLoads()
	{
		ToMenu();
		SavedGamesManager saves = SavedGamesManager.Instance;
		// A toy saved at the origin is ignored, so Teddy stays at its scene spot.
		saves.SaveToyState(Flags.ToyType.Teddy, Vector3.zero, Vector3.zero, Flags.Orphan.Agnes);
		// Crate saved with repeat state true ends up done, but its saved origin position is not
		// applied. Once, saved as false, keeps its done flag set in the scene.
		saves.SaveRepeatState("Crate", true);
		saves.SaveGameObjectState("Crate", Vector3.zero, Vector3.zero);
		saves.SaveRepeatState("Once", false);
		ToWorld("Save");
		SaveBase once = null;
		AddScene(() =>
		{
			new GameObject("Crate").AddComponent<PropControl>().transform.position = new Vector3(1f, 2f, 3f);
			once = new GameObject("Once").AddComponent<SaveBase>();
			once.repeatableBetweenSaves = once.done = true;
		});
		Do("wait 3");
		Assert.Equal(new Vector3(5f, 0.25f, 10f), Named("Teddy").transform.position);
		Assert.True(Named<PropControl>("Crate").done);
		Assert.Equal(new Vector3(1f, 2f, 3f), Named("Crate").transform.position);
		Assert.True(once.done);
	}
}
