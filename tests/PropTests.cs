/*
 * Checks small interactive props: the chest and its key, gag animations with a use count, an
 * animation set off by a toy, falling and noisy props that get marked done, a jingle ball rolled
 * by a ghost, and events run when a window is looked at. The local helpers place bare objects,
 * build an object with an Animator, and read the last clip on the shared sound effects source.
 */
using UnityEngine;
using Xunit;

public class PropTests : GameTest
{
	/// <summary>
	/// Takes three coordinates and no parent or scale, unlike the helper called as Obj in the other
	/// test classes.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static T Animated<T>(string name) where T : Component
	{
		// The Animator is added before the component, and the tests still set anim by hand.
		GameObject go = Obj(name, 5f, 1f, 5f);
		go.AddComponent<Animator>();
		return go.AddComponent<T>();
	}

	static string Sfx()
	{
		return SndFxManager.Instance.audioSrc.clip.name;
	}

	[Fact]
	public void ChestRevealsItsKeyWhenOpenedAndTogglesOpenAndClose()
	{
		ToWorld();
		Animator lid = Named<Animator>("Chest");
		Assert.Null(Named("Key"));
		// Opening sets Open, plays the lid sound and shows the key. Open is cleared 0.1 s later.
		// The next interaction sets Close in the same way.
		Do("interact Chest");
		Assert.True(lid.GetBool("Open"));
		Assert.Equal("chest lid", Sfx());
		Assert.True(Named("Key").activeSelf);
		Do("wait 0.1");
		Assert.False(lid.GetBool("Open"));
		Do("interact Chest");
		Assert.True(lid.GetBool("Close"));
		Assert.False(lid.GetBool("Open"));
		Do("wait 0.1");
		Assert.False(lid.GetBool("Close"));
	}

	[Fact]
	public void AnimatedGagPlaysItsCountThenFreezes()
	{
		ToWorld();
		AnimatedGagControl gag = null;
		AddScene(() =>
		{
			gag = Animated<AnimatedGagControl>("Clock");
			gag.anim = gag.GetComponent<Animator>();
			gag.sndFx = new AudioClip("cuckoo", 1f);
			// With a count of 2, two interactions succeed and each pulses DoGag for less than 0.1
			// s. The third is refused, and the gag ends done with its animator disabled.
			gag.howManyTimesToPlayGag = 2;
		});
		for (int i = 0; i < 2; i++)
		{
			Assert.True(gag.TryInteract(null));
			Assert.True(gag.anim.GetBool("DoGag"));
			Assert.Equal("cuckoo", Sfx());
			Do("wait 0.1");
			Assert.False(gag.anim.GetBool("DoGag"));
		}
		Assert.False(gag.TryInteract(null));
		Assert.True(gag.gagDone);
		Assert.False(gag.anim.enabled);
		Assert.False(gag.anim.GetBool("DoGag"));
	}

	[Fact]
	public void ToyTellsAPropToAnimateOncePerPickupAndItFreezesAfterItsCount()
	{
		ToWorld();
		ToyToldMeToAnimateControl rocker = null;
		AddScene(() =>
		{
			rocker = Animated<ToyToldMeToAnimateControl>("Rocker");
			rocker.anim = rocker.GetComponent<Animator>();
			rocker.sndFx = new AudioClip("creak", 1f);
		});
		PickupControl teddy = Named<PickupControl>("Teddy");
		// Picking up Teddy now sends AnimateNow to the rocker.
		teddy.sendMsgTo = rocker.gameObject;
		teddy.msg = "AnimateNow";

		Do("interact Teddy");
		Assert.True(rocker.anim.GetBool("DoGag"));
		Assert.Equal("creak", Sfx());
		Do("press Drop", "wait 0.1", "interact Teddy");
		Assert.False(rocker.anim.GetBool("DoGag"));
		// A direct call after the second pickup marks the rocker done and disables its animator.
		// Calls after that leave DoGag clear.
		rocker.AnimateNow();
		Assert.True(rocker.done);
		Assert.False(rocker.anim.enabled);
		Do("wait 0.1");
		rocker.AnimateNow();
		Assert.False(rocker.anim.GetBool("DoGag"));
	}

	[Fact]
	public void PropFallsWithOneImpactSoundOrMakesItsNoiseAndIsSavedAfterFourSeconds()
	{
		ToWorld();
		PropControl vase = null, pipe = null;
		AddScene(() =>
		{
			vase = Obj("Vase", 2f, 3f, 2f).AddComponent<PropControl>();
			vase.gameObject.AddComponent<BoxCollider>();
			vase.actionSndFx = new AudioClip("smash", 1f);
			pipe = Obj("Pipe", 2f, 3f, -2f).AddComponent<PropControl>();
			pipe.propAction = Flags.PropAction.MakeNoise;
			pipe.doActionAfterDelay = true;
			pipe.delay = 1f;
			pipe.idleSndFx = new AudioClip("rattle", 1f);
			pipe.actionSndFx = new AudioClip("bang", 1f);
		});
		// DoAction turns on the vase's gravity. Moving it down near the ground plays smash.
		vase.DoAction();
		Assert.True(vase.rigidbody.useGravity);
		vase.transform.position = new Vector3(2f, 0.2f, 2f);
		Do("wait 0.1");
		Assert.Equal("smash", Sfx());
		// The pipe's action is a delayed noise, so rattle plays at once at 0.1 s. The vase is then
		// lifted and landed again, and smash does not return.
		pipe.DoAction();
		Assert.Equal("rattle", Sfx());
		vase.transform.position = new Vector3(2f, 3f, 2f);
		Do("wait 0.1");
		vase.transform.position = new Vector3(2f, 0.2f, 2f);
		// At 1.05 s it is still rattle and by 1.15 s it is bang, which fits the 1 s delay counted
		// from 0.1 s.
		Do("wait 0.85");
		Assert.Equal("rattle", Sfx());
		Do("wait 0.1");
		Assert.Equal("bang", Sfx());
		// The vase is not done at 3.85 s and is done by 4.05 s, about 4 s after its DoAction. The
		// pipe is done at 5.15 s.
		Do("wait 2.7");
		Assert.False(vase.done);
		Do("wait 0.2");
		Assert.True(vase.done);
		Do("wait 1.1");
		Assert.True(pipe.done);
	}

	[Fact]
	public void GhostActionRollsTheJingleBallToItsSpotAndCleansUp()
	{
		ToWorld();
		GhostActionControl ghost = null;
		GameObject ball = null;
		AddScene(() =>
		{
			ball = Obj("JingleBall", 0f, 0.25f, 8f);
			ball.AddComponent<BoxCollider>();
			ball.AddComponent<AudioSource>().clip = new AudioClip("jingle", 10f);
			ball.audio.playOnAwake = false;
			JingleBallControl jbc = ball.AddComponent<JingleBallControl>();
			jbc.puc = ball.AddComponent<PickupControl>();
			jbc.puc.properToy = Flags.ToyType.JingleBall;
			// Pickup is disabled on the ball, so interacting with it leaves the player's hands
			// empty.
			jbc.puc.enabled = false;
			jbc.rollToHere = Obj("BallStop", 4f, 0.25f, 8f).transform;
			jbc.timer = 2f;
			ghost = Obj("Ghostly", 0f, 1f, 8f).AddComponent<GhostActionControl>();
			ghost.objectGhostToActionOn = ball;
			ghost.actionAudio = true;
			ghost.objectsToCleanUpAfterAction = new GameObject[] { Obj("Cobweb", 0f, 1f, 8f) };
			ghost.jbc = jbc;
		});
		Do("interact JingleBall");
		Assert.Equal(Flags.ToyType.None, PlayerManagerMk2.Instance.toyHeld);
		// The ghost starts the ball rolling with its jingle playing. At 1 s the ball is part way
		// to x=4.
		Assert.True(ghost.TryInteract(null));
		Assert.True(ball.audio.isPlaying);
		Do("wait 1");
		Assert.InRange(ball.transform.position.x, 1f, 3.9f);
		Assert.NotNull(Named("Cobweb"));
		Do("wait 1.1");
		// By 2.1 s, past the 2 s timer, the ball sits exactly at BallStop with its sound stopped.
		// It can now be picked up, its roll component and the cobweb are gone, and the ghost
		// refuses a second action.
		Assert.Equal(new Vector3(4f, 0.25f, 8f), ball.transform.position);
		Assert.False(ball.audio.isPlaying);
		Assert.True(ball.GetComponent<PickupControl>().enabled);
		Assert.Null(ball.GetComponent<JingleBallControl>());
		Assert.Null(Named("Cobweb"));
		Assert.False(ghost.TryInteract(null));
	}

	[Fact]
	public void WindowLookedAtRotatesItsChainOnceAndLookingAwayAppliesGravityEachTime()
	{
		ToWorld();
		InGameEventsBase bell = null, picture = null, lamp = null;
		AddScene(() =>
		{
			bell = Obj("Window", 0f, 2.5f, 3f).AddComponent<WindowControl>();
			bell.tag = "Window";
			bell.gameObject.AddComponent<BoxCollider>();
			picture = Obj("Picture", 0f, 0f, 0f).AddComponent<InGameEventsBase>();
			picture.onStartAction = new EventAction { objectThatHasEvent = bell, randomRotate = true, randomRotatesAllowed = new Vector3(0f, 1f, 0f) };
			picture.onFinishAction = new EventAction();
			lamp = Obj("Lamp", 0f, 0f, 0f).AddComponent<InGameEventsBase>();
			lamp.gameObject.AddComponent<Rigidbody>().useGravity = false;
			lamp.onStartAction = new EventAction();
			lamp.onFinishAction = new EventAction { objectThatHasEvent = bell, repeatable = true, applyGravity = true };
		});
		// The window's start event turns the picture only about y, the single allowed axis, and
		// leaves the lamp's gravity off.
		Do("look Window");
		Vector3 turned = picture.transform.localEulerAngles;
		Assert.Equal(0f, turned.x);
		Assert.Equal(0f, turned.z);
		Assert.NotEqual(0f, turned.y);
		Assert.False(lamp.rigidbody.useGravity);
		picture.transform.localEulerAngles = Vector3.zero;

		// Gravity is switched off each time round. Looking at the ground turns it on again,
		// because the finish action is repeatable.
		for (int i = 0; i < 2; i++)
		{
			lamp.rigidbody.useGravity = false;
			Do("look Ground");
			Assert.True(lamp.rigidbody.useGravity);
			Do("look Window");
		}
		// The picture was reset to zero and stays there, so its non-repeatable start action ran
		// only on the first look.
		Assert.Equal(Vector3.zero, picture.transform.localEulerAngles);
	}
}
