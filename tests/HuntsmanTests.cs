/*
 * Drives the huntsman and the parts around it in a loaded scene. It covers random nav points and
 * graves, prosthetic limbs that knock him down, the walk-then-wait-to-zap cycle and its timers,
 * the Walking animator float, path nodes, spawn points, foot steps, limb yaw and his sounds on
 * pause and game over. Most tests call ToWorld and add extra objects through AddScene. They then
 * advance time with Do steps or Runner and read state from HuntsmanManager.Instance and from the
 * HuntsmanMecanimControl named Huntsman.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HuntsmanTests : GameTest
{
	static HuntsmanMecanimControl Huntsman()
	{
		return Named<HuntsmanMecanimControl>("Huntsman");
	}

	[Fact]
	public void RandomPointsComeWithoutRepeatsUntilTheListEmptiesThenRefillFromTheScene()
	{
		ToWorld();
		// A set keeps only distinct draws, so a count of three after three draws means no point
		// came up twice.
		HashSet<GameObject> drawn = new HashSet<GameObject>();
		for (int i = 0; i < 3; i++)
			drawn.Add(HuntsmanManager.Instance.ReturnRandomPt(false));
		Assert.Equal(3, drawn.Count);
		Assert.Same(Named("HideSpot").transform, HuntsmanManager.Instance.ReturnHidingSpot());

		// This point is added and tagged only after the first draws. The next round of four
		// distinct draws can include it only if the manager reads the scene again once its earlier
		// list runs out.
		GameObject late = Obj("AgnesNavPt", -40f, null, 1f, 10f);
		late.tag = "HuntsmanNavPt";
		drawn.Clear();
		for (int i = 0; i < 4; i++)
			drawn.Add(HuntsmanManager.Instance.ReturnRandomPt(false));
		Assert.Equal(4, drawn.Count);
		Assert.Contains(late, drawn);
		// The test expects FindGrave for Agnes to return this late object named AgnesNavPt.
		Assert.Same(late.transform, HuntsmanManager.Instance.FindGrave(Flags.Orphan.Agnes));
	}

	[Fact]
	public void ThirdLimbTouchedDropsTheHuntsmanOnce()
	{
		ToWorld();
		AddScene(() =>
		{
			// The trigger limb sits at x=10, so each move to x=10 touches it and each move to x=0
			// leaves it.
			GameObject limb = Obj("Limb", 10f, null, 1f, 10f);
			limb.AddComponent<BoxCollider>().isTrigger = true;
			limb.AddComponent<ProstheticCollisionControl>().sndFx = new AudioClip("limb creaks", 1f);
		});
		AudioSource voice = Huntsman().environSndSrc;

		Do("move 10 0.9 10");
		Assert.Equal("limb creaks", SndFxManager.Instance.audioSrc.clip.name);
		// These moves make the second touch, and the check below makes sure two touches are not
		// enough to drop him.
		Do("move 0 0.9 10", "move 10 0.9 10", "move 0 0.9 10");
		Assert.NotEqual("huntsman falls", voice.clip.name);
		// The third touch, followed by 0.5 s, must switch his voice to the fall clip and set the
		// Drop animator bool.
		Do("move 10 0.9 10", "wait 0.5");
		Assert.Equal("huntsman falls", voice.clip.name);
		Assert.True(Huntsman().GetComponent<Animator>().GetBool("Drop"));

		// Three more touches follow. The fall clip's time must stay between 0.5 and 1 s, which
		// means it was not started again from zero.
		for (int i = 0; i < 3; i++)
			Do("move 0 0.9 10", "move 10 0.9 10");
		Assert.InRange(voice.time, 0.5f, 1f);

		// 37 s later he is doing magic and waiting to zap. After 8 s more he has stopped and is
		// crouching.
		Do("wait 37");
		Assert.True(Huntsman().doingMagic);
		Assert.Equal(Flags.HuntsmanState.WaitingToZapPlayer, HuntsmanManager.Instance.ACTION);
		Do("wait 8");
		Assert.False(Huntsman().doingMagic);
		Assert.Equal(Flags.HuntsmanState.Crouch, HuntsmanManager.Instance.ACTION);

		// The player stands right on the crouched huntsman for 3 s and health stays at 100, so a
		// crouch does no damage.
		Vector3 at = Huntsman().transform.position;
		PlayerManagerMk2.Instance.transform.position = at;
		Do("wait 3");
		Assert.Equal(100f, PlayerManagerMk2.Instance.health);
	}

	[Fact]
	public void HuntsmanWalksToItsTargetThenWaitsToZapWithItsZapperOn()
	{
		ToWorld();
		HuntsmanMecanimControl h = Huntsman();

		// Picking up Teddy sets him looking for the player and wandering toward wanderToPt.
		Do("interact Teddy");
		Assert.Equal(Flags.HuntsmanState.LookingForPlayer, HuntsmanManager.Instance.ACTION);
		Assert.True(h.goingWandering);
		Do("wait 6");

		Assert.Equal(Flags.HuntsmanState.WaitingToZapPlayer, HuntsmanManager.Instance.ACTION);
		Assert.False(h.goingWandering);
		// He must stop 0.9 to 1 unit short of the target point rather than on it.
		Assert.InRange(Vector3.Distance(h.transform.position, HuntsmanManager.Instance.wanderToPt.position), 0.9f, 1f);
		Assert.True(h.hhc.healthZapperTrigger.activeSelf);
		Assert.True(HuntsmanManager.Instance.idleZapping);
	}

	[Fact]
	public void EachWaitToZapAtAPointLastsItsTenSeconds()
	{
		ToWorld();
		Do("interact Teddy");
		// -1 means no wait is being timed. It is set to the start time when a wait begins and
		// reset once the wait ends.
		float waitFrom = -1f;
		for (int i = 0; i < 3000; i++)
		{
			Runner.Frame();
			bool waiting = HuntsmanManager.Instance.ACTION == Flags.HuntsmanState.WaitingToZapPlayer;
			if (waiting && waitFrom < 0f)
				waitFrom = Time.time;
			else if (!waiting && waitFrom >= 0f)
			{
				// Each wait that ends within the 3000 frames must have lasted 10 s, give or take
				// 0.1 s.
				Assert.InRange(Time.time - waitFrom, 9.9f, 10.1f);
				waitFrom = -1f;
			}
		}
	}

	[Fact]
	public void StoppedTimersNoLongerEndTheWaitToZap()
	{
		ToWorld();
		HuntsmanMecanimControl h = Huntsman();

		// The wandering is started and stopped, and then the delayed end is stopped. With both
		// stopped, 31 s pass and he must still be waiting to zap.
		h.StartZapping();
		h.StartAWandering();
		h.StopAWandering();
		h.StopDelayEndWaitingToZapPlayer();
		Runner.Run(31f);
		Assert.Equal(Flags.HuntsmanState.WaitingToZapPlayer, HuntsmanManager.Instance.ACTION);
	}

	[Fact]
	public void WalkingRisesOnceAtATimeAndIdleHoldsItAtZero()
	{
		ToWorld();
		HuntsmanMecanimControl h = Huntsman();
		Animator anim = h.GetComponent<Animator>();

		// Both walk calls are made together. A Walking value of about 0.2 after 0.2 s shows a
		// single rise, not a doubled one.
		h.Walk();
		h.WalkForNavigation();
		Runner.Run(0.2f);
		Assert.InRange(anim.GetFloat("Walking"), 0.15f, 0.25f);
		// Idle must bring Walking back to exactly 0 within 0.5 s.
		h.Idle();
		Runner.Run(0.5f);
		Assert.Equal(0f, anim.GetFloat("Walking"));
	}

	[Fact]
	public void PathNodesRelayTheirWayPointAndFlipTurnsWhenFlagged()
	{
		ToWorld();
		AddScene(() =>
		{
			foreach (string name in new[] { "Flipping", "Fixed" })
			{
				// Both nodes sit at x=-50, the huntsman's own spot, so they are touched in the
				// first frame. Each starts as LeftTurn, and only the one flagged to flip should
				// change.
				GameObject go = Obj(name, -50f, null, 1f, 10f);
				go.AddComponent<BoxCollider>().isTrigger = true;
				HuntsmanPathNode node = go.AddComponent<HuntsmanPathNode>();
				node.pathNodeAction = Flags.PathNodeAction.LeftTurn;
				node.flipIfTurningNodeOnPassing = name == "Flipping";
				node.removeMe = Obj("Marker" + name, -50f, null, 1f, 10f);
			}
		});
		Runner.Frame();

		Assert.Equal(Flags.PathNodeAction.RightTurn, Named<HuntsmanPathNode>("Flipping").pathNodeAction);
		Assert.Equal(Flags.PathNodeAction.LeftTurn, Named<HuntsmanPathNode>("Fixed").pathNodeAction);
		// The marker of the node that did not flip is expected to be gone after that frame.
		Assert.Null(Named("MarkerFixed"));
	}

	[Fact]
	public void SpawnPointBecomesAPathNode4sAfterTheHuntsmanSpawnsThere()
	{
		ToWorld();
		AddScene(() =>
		{
			GameObject go = Obj("Spawn", -70f, null, 1f, 10f);
			// The spawn's collider starts off. The check at the end expects it to be on once the
			// spawn has become a path node.
			go.AddComponent<BoxCollider>().enabled = false;
			HuntsmanSpawnPoint sp = go.AddComponent<HuntsmanSpawnPoint>();
			sp.changeActionAfterSpawn = true;
			sp.pathNodeAction = Flags.PathNodeAction.Walk;
			sp.firstNodeInPath = Obj("Next", -80f, null, 1f, 10f).transform;
		});
		GameObject spawn = Named("Spawn");

		Huntsman().MoveToSpawnPoint(spawn);
		Assert.Equal(spawn.transform.position, Huntsman().transform.position);
		// At 3.9 s after the move there is still no path node. By 4.1 s the spawn point has become
		// one, with its action and next node copied across.
		Runner.Run(3.9f);
		Assert.Null(spawn.GetComponent<HuntsmanPathNode>());
		Runner.Run(0.2f);

		HuntsmanPathNode node = spawn.GetComponent<HuntsmanPathNode>();
		Assert.Equal(Flags.PathNodeAction.Walk, node.pathNodeAction);
		Assert.Same(Named("Next").transform, node.nextNodeInPath);
		Assert.True(spawn.GetComponent<Collider>().enabled);
		Assert.Null(spawn.GetComponent<HuntsmanSpawnPoint>());
	}

	[Fact]
	public void FeetStepOnlyOnCarpetAndCapLayersAndTellTheBody()
	{
		GameObject foot = null;
		AddScene(() =>
		{
			new GameObject("Manager").AddComponent<HuntsmanManager>();
			GameObject leg = Obj("Leg", 0f, null, 1f, 10f);
			leg.AddComponent<HelperTests.Ear>();
			foot = Obj("Foot", 0f, leg, 1f, 10f);
			foot.AddComponent<BoxCollider>().isTrigger = true;
			foot.AddComponent<AudioSource>().clip = new AudioClip("step", 0.1f);
			foot.audio.playOnAwake = false;
			foot.AddComponent<HuntsmanFootControl>();
			// The floors are at x=10, 20 and 30 with layers 8, 10 and 17. Only the x=20 floor
			// plays the step sound, and only the x=30 floor logs FootHitGround to the leg.
			int[] layers = { 8, 10, 17 };
			for (int i = 0; i < 3; i++)
				Obj("Floor" + layers[i], 10f * (i + 1), null, 1f, 10f).AddComponent<BoxCollider>().gameObject.layer = layers[i];
		});
		HelperTests.Ear leg = Named<HelperTests.Ear>("Leg");

		// While ignorePlayer is still set, stepping onto the x=20 floor plays nothing.
		Move(foot, 20f, 1f, 10f);
		Assert.False(foot.audio.isPlaying);
		HuntsmanManager.Instance.ignorePlayer = false;
		Move(foot, 10f, 1f, 10f);
		Assert.False(foot.audio.isPlaying);
		Move(foot, 20f, 1f, 10f);
		Assert.True(foot.audio.isPlaying);
		Move(foot, 30f, 1f, 10f);
		Assert.Equal("FootHitGround ", leg.log);
		// After 0.1 s, leaving and entering the x=30 floor again must log a second FootHitGround.
		Runner.Run(0.1f);
		Move(foot, 0f, 1f, 10f);
		Move(foot, 30f, 1f, 10f);
		Assert.Equal("FootHitGround FootHitGround ", leg.log);
	}

	[Fact]
	public void ProstheticGroupRandomisesOnlyTheYaw()
	{
		AddScene(() =>
		{
			GameObject leg = Obj("Prosthetic", 0f, null, 1f, 10f);
			leg.transform.localEulerAngles = new Vector3(10f, 0f, 20f);
			leg.AddComponent<ProstheticGroupControl>().prosthetics = new[] { leg.transform };
		});

		Vector3 e = Named("Prosthetic").transform.localEulerAngles;
		// Pitch and roll must keep their set values of 10 and 20 degrees, and only the yaw should
		// be changed.
		Assert.Equal(10f, e.x, 3);
		Assert.Equal(20f, e.z, 3);
		Assert.NotEqual(0f, e.y, 1);
	}

	[Fact]
	public void GameOverFadesTheHuntsmansSounds()
	{
		ToWorld();
		HuntsmanMecanimControl h = Huntsman();
		Assert.True(h.environSndSrc.isPlaying && h.ticking.isPlaying);
		// A pause stops both huntsman sources and a second toggle starts them again.
		AppManager.Instance.TogglePause();
		Assert.False(h.environSndSrc.isPlaying || h.ticking.isPlaying);
		AppManager.Instance.TogglePause();
		Assert.True(h.environSndSrc.isPlaying && h.ticking.isPlaying);

		AppManager.Instance.GAMEOVER = true;
		// After game over the environment volume is 0.25 to 0.35 at 0.2 s, and both sources have
		// stopped by 0.6 s. Unpausing after that must not bring either one back.
		Runner.Run(0.2f);
		Assert.InRange(h.environSndSrc.volume, 0.25f, 0.35f);
		Runner.Run(0.4f);
		Assert.False(h.environSndSrc.isPlaying || h.ticking.isPlaying);
		AppManager.Instance.TogglePause();
		Assert.False(h.environSndSrc.isPlaying || h.ticking.isPlaying);
		AppManager.Instance.TogglePause();
		Assert.False(h.environSndSrc.isPlaying || h.ticking.isPlaying);
	}
}
