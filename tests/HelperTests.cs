/*
 * Tests small helpers: the inline hint's show count, the health bar, GenericTrigger's tag-filtered
 * relay, LOD logging, the sine mover and the hedge rustle. Ear is a listener that appends the name
 * of each message it gets to log, so a test can read back which messages came and in what order.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
	public class Ear : MonoBehaviour
	{
		public string log = "";

		/// <summary>
		/// These methods are private, so they are reached only by message name.
		/// </summary>
		void In() { log += "In "; }
		void Out() { log += "Out "; }
		void FootHitGround(GameObject foot) { log += "FootHitGround "; }
	}

	[Fact]
	public void HintShowsItsCountOfTimesWithMarkupThenIsMarkedAllSeen()
	{
		ToWorld();
		const string label = "Press <color=green>Drop</color> to <b>put the toy down</b>";

		// The hint shows 2.9 s after each pickup and is gone once Drop is pressed. The counter
		// stays 0 for the first three showings and is 1 afterwards. A fourth pickup shows no hint.
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(0, AppManager.Instance.pprefsViewedInlineHelp);
			Do("interact Teddy", "wait 2.9");
			Assert.Contains(label, GUI.labels);
			Do("wait 0.2", "press Drop");
			Assert.DoesNotContain(label, GUI.labels);
		}
		Assert.Equal(1, AppManager.Instance.pprefsViewedInlineHelp);

		Do("interact Teddy");
		Assert.DoesNotContain(label, GUI.labels);
	}

	[Fact]
	public void HealthBarWidthFollowsHealthAndStopsAtZero()
	{
		ToWorld();
		InGameUiManager ui = InGameUiManager.Instance;
		Assert.False(ui.healthBar.activeSelf);

		ui.ShowHealthBar(50f);
		Assert.True(ui.healthBar.activeSelf);
		// Health 50 gives a fill scale of 0.5, and -20 is held at 0.
		Assert.Equal(0.5f, ui.healthBarFill.transform.localScale.x);
		ui.SetHealthBar(-20f);
		Assert.Equal(0f, ui.healthBarFill.transform.localScale.x);
	}

	[Fact]
	public void TriggerRelaysOnlyFilteredTagsUpwardsOrToItsTarget()
	{
		GameObject walker = null, stranger = null;
		AddScene(() =>
		{
			GameObject parent = Obj("Parent", 0f);
			parent.AddComponent<Ear>();
			GameObject target = Obj("Target", 0f);
			target.AddComponent<Ear>();
			// The trigger at x 10 messages its parent and the one at x 20 messages Target. The
			// untagged stranger is ignored. The walker enters 10 (parent In), crosses to 20
			// (parent Out, Target In) and leaves (Target Out).
			foreach (float x in new[] { 10f, 20f })
			{
				GameObject go = Obj("Trigger", x, parent);
				go.AddComponent<BoxCollider>();
				GenericTrigger gt = go.AddComponent<GenericTrigger>();
				gt.filterTags = new[] { "Player" };
				gt.messageEnter = "In";
				gt.messageExit = "Out";
				gt.messageParent = x == 10f;
				gt.callMessageOn = target;
			}
			walker = Obj("Walker", -10f);
			walker.tag = "Player";
			stranger = Obj("Stranger", -10f);
			foreach (GameObject go in new[] { walker, stranger })
				go.AddComponent<BoxCollider>();
		});
		Ear parentEar = Named<Ear>("Parent"), targetEar = Named<Ear>("Target");

		Move(stranger, 10f);
		Move(walker, 10f);
		Move(walker, 20f);
		Move(walker, -10f);

		Assert.Equal("In Out ", parentEar.log);
		Assert.Equal("In Out ", targetEar.log);
	}

	[Fact]
	public void LodLogsWhenEnabledAndDisabled()
	{
		// The console is captured so the two warnings can be read; the text ends in 0 when enabled
		// and 1 when disabled.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		GameObject tree = new GameObject("Tree");
		tree.AddComponent<LODControl>();
		Runner.Run(1f);
		tree.SetActive(false);
		Console.SetOut(console);

		Assert.Contains("[warning] Tree LOD was enabled0", log.ToString());
		Assert.Contains("[warning] Tree LOD was disabled1", log.ToString());
	}

	[Fact]
	public void SinMovementSwingsAlongXWithTime()
	{
		// Starting from (1, 2, 3), x is near 2.397 after 1 s and near -1.754 after 7 s; y and z
		// come back as 0.
		GameObject go = Obj("Swing", 0f);
		go.transform.position = new Vector3(1f, 2f, 3f);
		go.AddComponent<SinMovement_QR2>();

		Runner.Run(1f);
		Assert.Equal(2.397f, go.transform.position.x, 3);
		Assert.Equal(0f, go.transform.position.y);
		Assert.Equal(0f, go.transform.position.z);
		Runner.Run(6f);
		Assert.Equal(-1.754f, go.transform.position.x, 3);
	}

	[Fact]
	public void HedgeRustlesAtTheContactPointUnlessASoundIsPlaying()
	{
		ToMenu();
		GameObject mover = null;
		AddScene(() =>
		{
			GameObject hedge = Obj("Hedge", 0f);
			hedge.AddComponent<BoxCollider>().size = Vector3.one * 2f;
			hedge.AddComponent<HedgeControl>().hedgeMoving = new AudioClip("rustle", 1f);
			mover = Obj("Mover", 10f);
			mover.AddComponent<BoxCollider>();
			mover.AddComponent<Rigidbody>();
		});
		AudioSource sfx = SndFxManager.Instance.audioSrc;
		// A bell playing on the shared source blocks the first rustle.
		SndFxManager.Instance.SendToPositionAndPlayClip(Vector3.zero, new AudioClip("bell", 1f));

		Move(mover, 1.25f);
		Assert.Equal("bell", sfx.clip.name);
		Move(mover, 10f);
		Runner.Run(1f);
		// Once the 1 s bell is over, a new contact rustles. The hedge spans x -1 to 1 and the
		// mover x 0.75 to 1.75. The sound is placed at 0.875, the middle of their overlap.
		Move(mover, 1.25f);

		Assert.Equal("rustle", sfx.clip.name);
		Assert.True(sfx.isPlaying);
		Assert.Equal(new Vector3(0.875f, 0f, 0f), sfx.transform.position);
	}

}
