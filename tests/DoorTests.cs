/*
 * Exercises doors, gates and a light switch in the world. Empty-handed, an interaction raises the
 * arm's DoorSwitch flag, and the door swings only once it clears. The sound plays from the door
 * through the shared sound-effects source. Locked doors and maze gates need the maze key; holding
 * a toy skips the arm wait. Helpers read a named object's local Y angle and build a tagged
 * "Cellar" door at (10, 1, 0) that opens to 90 degrees.
 */
using System;
using UnityEngine;
using Xunit;

public class DoorTests : GameTest
{
	static AudioSource Sfx { get { return SndFxManager.Instance.audioSrc; } }

	static float Y(string name)
	{
		return Named(name).transform.localEulerAngles.y;
	}

	static DoorBase Door(Type type, bool locked)
	{
		GameObject go = new GameObject("Cellar");
		go.tag = "Door";
		go.transform.position = new Vector3(10f, 1f, 0f);
		go.AddComponent<BoxCollider>();
		DoorBase door = (DoorBase)go.AddComponent(type);
		door.locked = locked;
		door.openY = 90f;
		return door;
	}

	[Theory]
	[InlineData(typeof(DoorBase), false, "door creak", 1.5f)]
	[InlineData(typeof(DoorBase), true, "stiff door creak", 2f)]
	[InlineData(typeof(GateControl), false, "gate opens", 2f)]
	public void EmptyHandedDoorWaitsForTheArmSwitchThenSwingsOverItsSound(Type type, bool locked, string clip, float seconds)
	{
		ToWorld();
		AddScene(() => Door(type, locked));
		// The locked case gets the maze key, so the door opens with its stiffer sound; empty hands
		// still mean the arm wait.
		PlayerManagerMk2.Instance.holdingKey = locked ? Flags.ToyType.KeyToMaze : Flags.ToyType.None;
		Animator arm = Named<Animator>("MaleArm");

		Do("interact Cellar");
		Assert.True(arm.GetBool("DoorSwitch"));
		Assert.False(Sfx.isPlaying);
		// After 0.5 s the arm flag is cleared, and the door sound plays at the door's position.
		Do("wait 0.5");
		Assert.False(arm.GetBool("DoorSwitch"));
		Assert.Equal(clip, Sfx.clip.name);
		Assert.True(Sfx.isPlaying);
		Assert.Equal(new Vector3(10f, 1f, 0f), Sfx.transform.position);
		// Just before the swing's length (1.4 s of 1.5 for the plain door) the angle is between 1
		// and 89; 0.2 s later it is at 90, the door is done and the arm switch is free.
		Do("wait " + (seconds - 0.1f));
		Assert.InRange(Y("Cellar"), 1f, 89f);
		Do("wait 0.2");
		Assert.Equal(90f, Y("Cellar"), 2);
		Assert.True(Named<DoorBase>("Cellar").done);
		Assert.False(PlayerManagerMk2.Instance.doorSwitchInUse);
	}

	[Fact]
	public void LockedDoorsAndMazeGatesOpenOnlyWithTheKeyAndAToyInHandOpensAtOnce()
	{
		ToWorld();
		AddScene(() => Door(typeof(DoorBase), true));
		// Without the key the locked sound and the gate rattle play, and after 3 s neither has
		// moved or been marked done.
		Do("interact Cellar");
		Assert.Equal("locked door", Sfx.clip.name);
		Do("interact MazeGates");
		Assert.Equal("gates rattle", Sfx.clip.name);
		Do("wait 3");
		Assert.Equal(0f, Y("Cellar"));
		Assert.Equal(0f, Y("GateLeft"));
		Assert.False(Named<DoorBase>("Cellar").done);

		// Taking the key from the chest must store it as the held key, leave the toy hand empty
		// and destroy the Key object.
		Do("interact Chest", "interact Key");
		Assert.Equal(Flags.ToyType.KeyToMaze, PlayerManagerMk2.Instance.holdingKey);
		Assert.Equal(Flags.ToyType.None, PlayerManagerMk2.Instance.toyHeld);
		Assert.Null(Named("Key"));

		// With the teddy in hand the arm flag stays down and the door sound starts at once.
		Do("interact Teddy", "interact Cellar");
		Assert.False(Named<Animator>("MaleArm").GetBool("DoorSwitch"));
		Assert.Equal("stiff door creak", Sfx.clip.name);
		Assert.True(Sfx.isPlaying);
		Do("interact MazeGates");
		Assert.Equal("maze gates open", Sfx.clip.name);
		Do("wait 3.5");
		Assert.Equal(90f, Y("Cellar"), 2);
		Assert.Equal(90f, Y("GateLeft"), 2);
		// The right gate swings the other way, to 270 degrees, and the gates' collider is switched
		// off once they are open.
		Assert.Equal(270f, Y("GateRight"), 2);
		Assert.False(Named("MazeGates").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void EntranceDoorClosesItselfAfterItsDelay()
	{
		ToWorld();
		// With a 5 s delay the door is open at 2.6 s and still open at 5.4 s. The closing sound
		// plays by 5.6 s and the door is shut by 7.1 s. It is not done, so it can be reused; with
		// autoClose off it stays open.
		Named<EntranceDoorControl>("FrontDoor").autoCloseDelay = 5f;
		Do("interact FrontDoor", "wait 2.6");
		Assert.Equal(90f, Y("FrontDoor"), 2);
		Assert.Equal("entrance opens", Sfx.clip.name);
		Do("wait 2.8");
		Assert.Equal(90f, Y("FrontDoor"), 2);
		Do("wait 0.2");
		Assert.Equal("entrance closes", Sfx.clip.name);
		Assert.True(Sfx.isPlaying);
		Do("wait 1.5");
		Assert.Equal(0f, Y("FrontDoor"), 2);
		Assert.False(Named<DoorBase>("FrontDoor").done);

		Named<EntranceDoorControl>("FrontDoor").autoClose = false;
		Do("interact FrontDoor", "wait 8");
		Assert.Equal(90f, Y("FrontDoor"), 2);
	}

	[Fact]
	public void SlamCloseRoomDoorIsSlammedShutByTheScareManager()
	{
		ToWorld();
		AddScene(() =>
		{
			RoomDoorControl door = (RoomDoorControl)Door(typeof(RoomDoorControl), false);
			door.slamClose = true;
			door.slamInSeconds = 3f;
		});
		// Set to slam after 3 s, the door is open at 2.1 s and still at 4.8 s, and shut by 5.2 s.
		Do("interact Cellar", "wait 2.1");
		Assert.Equal(90f, Y("Cellar"), 2);
		Do("wait 2.7");
		Assert.Equal(90f, Y("Cellar"), 2);
		Do("wait 0.4");
		Assert.Equal(0f, Y("Cellar"), 2);
		Assert.False(Named<DoorBase>("Cellar").done);
	}

	[Fact]
	public void LightSwitchTogglesItsAngleAndClicks()
	{
		ToWorld();
		LightSwitchControl sw = null;
		AddScene(() =>
		{
			sw = new GameObject("Switch").AddComponent<LightSwitchControl>();
			sw.gameObject.AddComponent<BoxCollider>();
			// The click lasts 0.2 s, so the check after 0.2 s sees it stopped; a second use turns
			// the switch off, and it never counts as done.
			sw.switchSndFx = new AudioClip("click", 0.2f);
		});
		Runner.Frame();
		Assert.Equal(Quaternion.Euler(sw.switchOff), sw.transform.localRotation);
		Do("interact Switch");
		Assert.Equal(Quaternion.Euler(sw.switchOn), sw.transform.localRotation);
		Assert.True(sw.audio.isPlaying);
		Runner.Run(0.2f);
		Assert.False(sw.audio.isPlaying);
		Do("interact Switch", "wait 2");
		Assert.Equal(Quaternion.Euler(sw.switchOff), sw.transform.localRotation);
		Assert.False(sw.done);
	}
}
