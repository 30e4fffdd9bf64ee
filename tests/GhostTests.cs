/*
 * Covers the story triggers. Ghosts and a piano show a one-time film on the movie screen. Ghost
 * audio plays through the shared sound-effects source on trigger entry. A blackboard writes text
 * line by line, a phone booth rings, and a particle show runs after a delay. Portraits play
 * narration from a resource prefab and resume where they stopped. Local helpers shadow GameTest's
 * Obj and make trigger boxes, silent sources, a lookup for a playing source and the screen
 * texture.
 */
using UnityEngine;
using Xunit;

public class GhostTests : GameTest
{
	/// <summary>
	/// Objects sit at height 1, so a player moved to y 0.9 is inside their boxes.
	/// </summary>
	static GameObject Obj(string name, float x = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 1f, z);
		return go;
	}

	static BoxCollider Box(GameObject go, float size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = Vector3.one * size;
		box.isTrigger = true;
		return box;
	}

	static AudioSource Source(GameObject go, string clip, float seconds)
	{
		AudioSource src = go.AddComponent<AudioSource>();
		src.playOnAwake = false;
		src.clip = new AudioClip(clip, seconds);
		return src;
	}

	static AudioSource Playing(string name)
	{
		foreach (AudioSource a in Object.FindObjectsOfType(typeof(AudioSource)))
			if (a.name == name && a.isPlaying)
				return a;
		return null;
	}

	static Texture Screen()
	{
		return Named<GUITexture>("MovieScreen").texture;
	}

	[Fact]
	public void GhostPlaysItsFilmOnceAndOnlyForTheToyItWaitsFor()
	{
		ToWorld();
		AddScene(() =>
		{
			// This ghost waits for the doll; the player carries the teddy, and the Agnes ghost is
			// set to want the teddy.
			GhostControl gc = Box(Obj("Doorway"), 1f).gameObject.AddComponent<GhostControl>();
			gc.orphan = Flags.Orphan.Bertie;
			gc.movie = Flags.Movie.Ghost;
			gc.onlyIfCarryingThis = Flags.ToyType.Doll;
		});
		Do("interact Teddy");
		Named<GhostControl>("AgnesGhost").onlyIfCarryingThis = Flags.ToyType.Teddy;

		// Carrying the wrong toy does nothing: the ghost is not done and the screen has no
		// texture.
		Do("interact Doorway");
		Assert.False(Named<GhostControl>("Doorway").done);
		Assert.Null(Screen());

		Do("interact AgnesGhost");
		Assert.Equal("Agnes Ghost film", Screen().name);
		Assert.True(PlayerManagerMk2.Instance.fullscreen);
		// Once its film has played, the ghost refuses any further interaction.
		Assert.False(Named<GhostControl>("AgnesGhost").TryInteract(null));

		// After the Agnes film, dropping the teddy and carrying the doll lets the doorway ghost
		// show its first page.
		Do("wait 3", "press Drop", "interact Doll", "interact Doorway");
		Assert.Equal("Bertie Ghost page 1", Screen().name);
		Assert.False(Named<GhostControl>("Doorway").TryInteract(null));
	}

	[Fact]
	public void PianoPlaysItsFilmOnce()
	{
		ToWorld();
		AddScene(() =>
		{
			PianoControl piano = Box(Obj("Piano"), 1f).gameObject.AddComponent<PianoControl>();
			piano.orphan = Flags.Orphan.Bertie;
			piano.movie = Flags.Movie.Warning;
		});

		Do("interact Piano");
		Assert.Equal("Bertie Warning film", Screen().name);
		Assert.False(Named<PianoControl>("Piano").TryInteract(null));
	}

	[Fact]
	public void GhostAudioPlaysOnceOnEntryAndKeepsPlayingOnExit()
	{
		ToWorld();
		AddScene(() =>
		{
			foreach (string name in new[] { "Whisper", "Wail" })
			{
				// Whisper sits at x 10 and plays once; Wail sits at x -10 and loops.
				GameObject go = Obj(name, name == "Wail" ? -10f : 10f);
				Box(go, 2f);
				GhostAudioControl gac = go.AddComponent<GhostAudioControl>();
				gac.ghostClip = new AudioClip(name, 2f);
				gac.loop = name == "Wail";
			}
		});
		AudioSource sfx = SndFxManager.Instance.audioSrc;

		// Entering Whisper plays it from (10, 1, 0) and marks it done. Leaving does not stop it,
		// and after the 2 s clip a re-entry stays silent.
		Do("move 10 0.9 0");
		Assert.Equal("Whisper", sfx.clip.name);
		Assert.Equal(new Vector3(10f, 1f, 0f), sfx.transform.position);
		Assert.True(Named<GhostAudioControl>("Whisper").done);
		Do("move 0 0.9 0");
		Assert.True(sfx.isPlaying);
		Do("wait 2", "move 10 0.9 0");
		Assert.False(sfx.isPlaying);

		// The looping Wail keeps playing while the player is inside and stops when he leaves.
		Do("move -10 0.9 0", "wait 3");
		Assert.Equal("Wail", sfx.clip.name);
		Assert.True(sfx.loop && sfx.isPlaying);
		Do("move 0 0.9 0");
		Assert.False(sfx.isPlaying);
	}

	[Fact]
	public void BlackboardWritesLineByLineThenFadesAndClears()
	{
		ToMenu();
		TextMesh[] lines = new TextMesh[2];
		AddScene(() =>
		{
			GameObject go = Obj("Blackboard");
			Source(go, "chalk", 1f);
			for (int i = 0; i < 2; i++)
			{
				lines[i] = Obj("Line" + i).AddComponent<TextMesh>();
				lines[i].gameObject.AddComponent<Renderer>();
			}
			// Two lines, 0.3 s per step, fade speed 1, and one text set of two pages: "AB" and
			// "C", then "D".
			BlackboardControl bc = go.AddComponent<BlackboardControl>();
			bc.linesOfText = lines;
			bc.duration = 0.3f;
			bc.fadingSpeed = 1f;
			BlackboardTextSet set = new BlackboardTextSet();
			set.linesOfTexts = new[] { new LinesOfText { lines = new[] { "AB", "C" } }, new LinesOfText { lines = new[] { "D" } } };
			bc.blackboardTextSets = new[] { set };
		});
		GameObject board = Named("Blackboard");

		// Timeline from this call: "A" at 0.1 s; a second call is ignored and "AB" shows at 0.2 s.
		// "C" follows at 0.3 s and alpha is near half at 0.8 s. Page "D" shows at 1.5 s and is
		// still there at 2.5 s. By 3.7 s all is clear, alpha reset and the chalk stopped.
		board.SendMessage("ShowGhostWriting");
		Assert.True(board.audio.isPlaying);
		Runner.Run(0.1f);
		Assert.Equal("A", lines[0].text);
		board.SendMessage("ShowGhostWriting");
		Runner.Run(0.1f);
		Assert.Equal("AB", lines[0].text);
		Runner.Run(0.1f);
		Assert.Equal("C", lines[1].text);
		Runner.Run(0.5f);
		Assert.InRange(lines[0].renderer.material.color.a, 0.4f, 0.6f);
		Runner.Run(0.7f);
		Assert.Equal("D", lines[0].text);
		Assert.Equal("", lines[1].text);
		Runner.Run(1f);
		Assert.Equal("D", lines[0].text);
		Runner.Run(1.2f);
		Assert.Equal("", lines[0].text);
		Assert.Equal(1f, lines[0].renderer.material.color.a);
		Assert.False(board.audio.isPlaying);

		board.SendMessage("ShowGhostWriting");
		Runner.Run(0.1f);
		Assert.Equal("A", lines[0].text);

		// Pausing and resuming clears a board mid-write, and the next call starts again from "A".
		AppManager.Instance.TogglePause();
		AppManager.Instance.TogglePause();
		Assert.Equal("", lines[0].text);
		board.SendMessage("ShowGhostWriting");
		Runner.Run(0.1f);
		Assert.Equal("A", lines[0].text);
		Runner.Run(2.6f);
		// A call 2.7 s into a run must show the first page in full 0.9 s later.
		board.SendMessage("ShowGhostWriting");
		Runner.Run(0.9f);
		Assert.Equal("AB", lines[0].text);
		Assert.Equal("C", lines[1].text);
	}

	[Fact]
	public void PhoneBoothRingsOnceForAWhileAndPausesWithTheGame()
	{
		ToMenu();
		AddScene(() =>
		{
			GameObject go = Obj("PhoneBooth");
			PhoneBoothControl pb = go.AddComponent<PhoneBoothControl>();
			pb.audioSrc = go.AddComponent<AudioSource>();
			pb.ring = new AudioClip("ring", 1f);
		});
		PhoneBoothControl booth = Named<PhoneBoothControl>("PhoneBooth");
		AudioSource src = booth.audioSrc;

		// The 1 s ring stops with the pause. After resuming it is still heard at 5.9 s and stopped
		// by 6.1 s; a second RingPhone stays silent.
		booth.RingPhone();
		Assert.True(src.isPlaying);
		AppManager.Instance.TogglePause();
		Assert.False(src.isPlaying);
		AppManager.Instance.TogglePause();
		Runner.Run(5.9f);
		Assert.True(src.isPlaying);
		Runner.Run(0.2f);
		Assert.False(src.isPlaying);

		booth.RingPhone();
		Assert.False(src.isPlaying);
	}

	[Fact]
	public void SpecialFxEmitsAfter9sThenGoes()
	{
		ParticleEmitter dust = null;
		AddScene(() =>
		{
			GameObject go = Obj("Poof");
			dust = go.AddComponent<ParticleEmitter>();
			dust.emit = false;
			go.AddComponent<SpecialFxControl>().emitters = new[] { dust };
		});
		Named<SpecialFxControl>("Poof").StartShow();

		// Emission is off at 8.9 s and on by 9.1 s; by 12.1 s the object is destroyed.
		Runner.Run(8.9f);
		Assert.False(dust.emit);
		Runner.Run(0.2f);
		Assert.True(dust.emit);
		Runner.Run(3f);
		Assert.Null(Named("Poof"));
	}

	[Fact]
	public void PortraitResumesFromItsSavedPointAndStopsOutOfRange()
	{
		ToWorld();

		// The portrait's audio is hard-stopped first. Then the player stands near it and plays 2 s
		// before walking away to z 20. Within 1.5 s the narration clone is destroyed, and a new
		// interaction resumes near 2 s.
		Named("AgnesPortrait").SendMessage("HardStopAudio");
		Do("move 45 0.9 3", "interact AgnesPortrait", "wait 2");
		Assert.NotNull(Playing("agnes(Clone)"));
		Do("move 45 0.9 20", "wait 1.5");
		Assert.Null(Named("agnes(Clone)"));

		Do("move 45 0.9 3", "interact AgnesPortrait");
		Assert.InRange(Playing("agnes(Clone)").time, 1.9f, 2.1f);
	}

	[Fact]
	public void OnlyOnePortraitPlaysAndAZonedOneStopsWhenThePlayerLeavesTheZone()
	{
		ToWorld();
		AddScene(() =>
		{
			GameObject go = Obj("BertiePortrait", 47f, 5f);
			Box(go, 1f);
			PortraitControlMk2 p = go.AddComponent<PortraitControlMk2>();
			p.orphan = Flags.Orphan.Bertie;
			p.userZone = true;
			p.zone = Box(Obj("BertieZone", 47f, 3f), 4f);
			// Bertie's 30 s narration is registered under the path the portrait loads, so playing
			// it spawns "bertie(Clone)".
			Resources.Register("SndPrefabs/bertie", Source(new GameObject("bertie"), "Bertie's story", 30f).gameObject);
		});

		// Starting Bertie 1 s after Agnes makes Bertie current, and Agnes's clone is gone 1.5 s
		// later.
		Do("move 45 0.9 3", "interact AgnesPortrait", "wait 1", "interact BertiePortrait");
		Assert.Same(Named("BertiePortrait"), GameStateManager.Instance.portraitCurrentlyPlaying);
		Do("wait 1.5");
		Assert.Null(Named("agnes(Clone)"));
		Assert.NotNull(Playing("bertie(Clone)"));
		Assert.Same(Named("BertiePortrait"), GameStateManager.Instance.portraitCurrentlyPlaying);

		// The zone spans z 1 to 5, so z 7.5 is outside it, and Bertie's clone is destroyed within
		// 1.5 s.
		Do("move 47 0.9 7.5", "wait 1.5");
		Assert.Null(Named("bertie(Clone)"));
	}

	[Fact]
	public void TorchLitPortraitPlaysOnlyWithTheTorchOnAndResumes()
	{
		ToWorld();
		AddScene(() => Obj("Painting").AddComponent<PortraitControl>().orphan = Flags.Orphan.Agnes);
		PortraitControl p = Named<PortraitControl>("Painting");
		// With the torch off this first HiLight must not start anything; the torch is then
		// switched on.
		p.HiLight();
		Input.PressButton("Torch Toggle");
		Runner.Frame();
		Assert.True(PlayerManagerMk2.Instance.isTorchOn);

		// Lit for 2 s and then unlit, the narration is stopped within 1.5 s; lighting it again
		// resumes near 2 s.
		p.HiLight();
		Do("wait 2");
		p.HiLightOff();
		Do("wait 1.5");
		Assert.Null(Playing("agnes(Clone)"));
		p.HiLight();
		Assert.InRange(Playing("agnes(Clone)").time, 1.9f, 2.1f);

		// With the torch off, lighting the painting stops its narration within 1.5 s and a later
		// HiLight does not start it.
		Input.PressButton("Torch Toggle");
		Do("wait 0.1");
		p.HiLight();
		Do("wait 1.5");
		Assert.Null(Playing("agnes(Clone)"));
		p.HiLight();
		Assert.Null(Playing("agnes(Clone)"));
	}
}
