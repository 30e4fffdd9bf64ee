/*
 * Tests the culling systems and shadow setup. Building quadrants (OCS) switch room renderers and
 * the ambience clip as the player's trigger box moves between them. Maze quadrants (MCS) switch
 * node renderers. MazeControl and GrimhavenSetup set renderer visibility and shadow flags from
 * object names. Scenes come from the world level or from bare objects added through AddScene.
 */
using UnityEngine;
using Xunit;

public class CullingTests : GameTest
{
	/// <summary>
	/// Shadows start off, so any flag found on later must have been set by the component under
	/// test.
	/// </summary>
	static Renderer Rend(string name, GameObject parent = null, float x = 0f)
	{
		Renderer r = Obj(name, x, parent).AddComponent<Renderer>();
		r.castShadows = r.receiveShadows = false;
		return r;
	}

	/// <summary>
	/// A trigger cube of the given edge length, centred at x and tagged so the quadrant or player
	/// logic recognises it.
	/// </summary>
	static GameObject Quad(string name, float x, string tag, float size = 1f)
	{
		GameObject q = Obj(name, x);
		q.tag = tag;
		BoxCollider box = q.AddComponent<BoxCollider>();
		box.size = Vector3.one * size;
		box.isTrigger = true;
		return q;
	}

	[Fact]
	public void WalkingIntoTheHouseSwitchesTheAmbienceToTheInsideClip()
	{
		ToWorld();
		AudioSource bg = Named<AudioSource>("Ambience");
		Assert.Equal("wind outside", bg.clip.name);

		// x 50 is inside the house, so the ambience must switch clip and keep playing.
		Do("move 50 0.9 0");

		Assert.Equal("creaking house", bg.clip.name);
		Assert.True(bg.isPlaying);
	}

	[Fact]
	public void LeavingTheHallHidesItsRooms3sLaterUnlessAnotherQuadrantIsEnteredFirst()
	{
		ToWorld();
		Renderer hall = Named<Renderer>("Hall");

		// Each run enters the hall at x 50, leaves to x 100 and waits 1 s. Going to x 0 or back to
		// the hall within 3 s keeps the hall shown. Left alone, it is still on at 2.9 s and off by
		// 3.1 s.
		Do("move 50 0.9 0", "move 100 0.9 0", "wait 1", "move 0 0.9 0", "wait 3");
		Assert.True(hall.enabled);
		Do("move 50 0.9 0", "move 100 0.9 0", "wait 1", "move 50 0.9 0", "wait 3");
		Assert.True(hall.enabled);

		Do("move 50 0.9 0", "move 100 0.9 0", "wait 2.9");
		Assert.True(hall.enabled);
		Do("wait 0.2");
		Assert.False(hall.enabled);
	}

	[Fact]
	public void LeavingTheHallForAnOverlappingKitchenHidesNotTheKitchen()
	{
		ToMenu();
		GameObject player = null;
		AddScene(() =>
		{
			// Hall spans x 40 to 60 and kitchen x 55 to 75. The player goes to 50 (hall), 57
			// (both) and 68 (kitchen only). After the hall's 3 s delay the kitchen must still be
			// current and its room shown.
			Obj("OCS").AddComponent<OCSManager>();
			Rend("HallRoom", null, 50f).gameObject.AddComponent<OCSRoomControl>();
			Rend("KitchenRoom", null, 68f).gameObject.AddComponent<OCSRoomControl>();
			Quad("Hall", 50f, "OrphanageQuadrant", 20f).AddComponent<OCSQuadrantControl>().onPlayerLeftTurnOff = true;
			Quad("Kitchen", 65f, "OrphanageQuadrant", 20f).AddComponent<OCSQuadrantControl>().onPlayerLeftTurnOff = true;
			Obj("Ambience").AddComponent<AudioSource>().gameObject.AddComponent<BgAudioControl>();
			player = Quad("Player", 100f, "Player");
			player.AddComponent<CullingSystemControl>();
		});

		Move(player, 50f);
		Move(player, 57f);
		Move(player, 68f);
		Do("wait 3.1");
		Assert.Equal("Kitchen", OCSManager.Instance.quadrantPlayerIsIn);
		Assert.True(Named<Renderer>("KitchenRoom").enabled);
	}

	[Fact]
	public void QuadrantNamesTellCellarBeforeOutsideBeforeMazeElseBuilding()
	{
		// Quadrants sit at x 0, 10, 20 and 30; the fifth probe at x 40 meets none and must report
		// Outside.
		string[] names = { "OutsideCellar", "MazeOutside", "HedgeMaze", "Attic" };
		AddScene(() =>
		{
			new GameObject("OCS").AddComponent<OCSManager>();
			for (int i = 0; i < names.Length; i++)
				Quad(names[i], i * 10f, "OrphanageQuadrant").AddComponent<OCSQuadrantControl>();
		});

		Flags.Quadrant[] want = { Flags.Quadrant.InCellar, Flags.Quadrant.Outside, Flags.Quadrant.InsideMaze, Flags.Quadrant.InsideBuilding, Flags.Quadrant.Outside };
		for (int i = 0; i < want.Length; i++)
			Assert.Equal(want[i], OCSManager.Instance.IsThePlayerInside(new Bounds(new Vector3(i * 10f, 0f, 0f), Vector3.one)));
	}

	[Fact]
	public void NodeNamesMapToMazeQuadrantsByTheirFirstPrefix()
	{
		MCSManager m = Obj("MCS").AddComponent<MCSManager>();

		// Only the text before the first underscore counts, case-sensitively: "SSW_1_E" gives the
		// SSW quadrant, "nne_03" and "Hedge" give None.
		Assert.Equal(Flags.NodeQuadrant.NorthNorthEast, m.ReturnNodesQuadrant("NNE_03"));
		Assert.Equal(Flags.NodeQuadrant.Start, m.ReturnNodesQuadrant("START"));
		Assert.Equal(Flags.NodeQuadrant.SoutSouthWest, m.ReturnNodesQuadrant("SSW_1_E"));
		Assert.Equal(Flags.NodeQuadrant.None, m.ReturnNodesQuadrant("nne_03"));
		Assert.Equal(Flags.NodeQuadrant.None, m.ReturnNodesQuadrant("Hedge"));
	}

	[Fact]
	public void MazeNodesTurnOnWithThePlayersQuadrantAndOffBehindHim()
	{
		GameObject player = null;
		AddScene(() =>
		{
			Obj("MCS").AddComponent<MCSManager>();
			Rend("NE_01").gameObject.AddComponent<MCSNode>();
			Rend("SW_01", null, 20f).gameObject.AddComponent<MCSNode>();
			Quad("MazeA", 0f, "MazeQuadrant", 10f).AddComponent<MCSQuadrantControl>();
			Quad("MazeB", 20f, "MazeQuadrant", 10f).AddComponent<MCSQuadrantControl>();
			player = Quad("Player", 100f, "Player");
			player.AddComponent<CullingSystemControl>();
		});
		// NE_01 lies in MazeA at x 0 and SW_01 in MazeB at x 20; the player starts at x 100, in
		// neither.
		Renderer a = Named<Renderer>("NE_01"), b = Named<Renderer>("SW_01");
		Runner.Frame();
		Assert.Equal(Flags.NodeQuadrant.NorthEast, a.GetComponent<MCSNode>().myQuadrant);
		Assert.False(a.enabled || b.enabled);

		// Node a stays off through 1.9 s and is on by 2 s, with b still off; moving the player
		// then swaps the two within one frame.
		Runner.Run(1.9f);
		Assert.False(a.enabled);
		Runner.Run(0.1f);
		Assert.True(a.enabled);
		Assert.False(b.enabled);

		player.transform.position = new Vector3(20f, 0f, 0f);
		Runner.Frame();
		Assert.False(a.enabled);
		Assert.True(b.enabled);

		player.transform.position = Vector3.zero;
		Runner.Frame();
		Assert.True(a.enabled);
		Assert.False(b.enabled);
	}

	[Fact]
	public void MazeHidesLeavesAndSetsItsShadows()
	{
		AddScene(() =>
		{
			// Node is under Maze, and Wall and Node_LEAVES are under Node. Afterwards leaves are
			// hidden, the node only receives shadows, and the wall neither casts nor receives.
			GameObject maze = Obj("Maze");
			Renderer node = Rend("Node", maze), wall = Rend("Wall", node.gameObject);
			Rend("Node_LEAVES", node.gameObject);
			node.castShadows = wall.castShadows = wall.receiveShadows = true;
			maze.AddComponent<MazeControl>();
		});
		Renderer node = Named<Renderer>("Node"), leaves = Named<Renderer>("Node_LEAVES"), wall = Named<Renderer>("Wall");

		Assert.False(leaves.enabled);
		Assert.True(wall.enabled);
		Assert.True(node.receiveShadows);
		Assert.False(node.castShadows || wall.castShadows || wall.receiveShadows);
	}

	[Fact]
	public void ShadowsFollowTheFirstNameRuleThatMatches()
	{
		// Ladder sits one level deeper under an Empty parent. Expected casting, in order: Trapdoor
		// yes, WindowShadow no, roof_shadow yes, Chair no, Ladder yes; all receive.
		string[] names = { "Trapdoor", "WindowShadow", "roof_shadow", "Chair", "Ladder" };
		AddScene(() =>
		{
			GameObject root = Obj("House");
			foreach (string n in names)
				Rend(n, n == "Ladder" ? Obj("Empty", 0f, root) : root);
			root.AddComponent<GrimhavenSetup>();
		});

		bool[] casts = { true, false, true, false, true };
		for (int i = 0; i < names.Length; i++)
		{
			Assert.Equal(casts[i], Named<Renderer>(names[i]).castShadows);
			Assert.True(Named<Renderer>(names[i]).receiveShadows);
		}
	}
}
