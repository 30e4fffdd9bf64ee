// The host's part of the start: builds each level as the engine would load its scene, with blank
// placeholder clips, textures and films.
using UnityEngine;

public static class GameLevels
{
	/// <summary>
	/// Toy places this in a physics layer mask as 1 &lt;&lt; 8, which is 256, so their ground
	/// checks see only objects put on this layer, as World does with the ground.
	/// </summary>
	public const int GroundLayer = 8;

	/// <summary>
	/// Each name is mapped to the method that builds that scene, so it must run before the first
	/// Application.LoadLevel call, as Program.Main does. The names must match the scene names given
	/// to Set in Boot.
	/// </summary>
	public static void Register()
	{
		Application.RegisterLevel("00-Boot", Boot);
		Application.RegisterLevel("01-MainMenu", MainMenu);
		Application.RegisterLevel("02-World", World);
		Application.RegisterLevel("02-WorldProps", WorldProps);
		Application.RegisterLevel("03-Gallery", Gallery);
		Application.RegisterLevel("04-GameOver", GameOver);
		Application.RegisterLevel("05-LoseMovie", LoseMovie);
	}

	// ---------------------------------------------------------------- helpers

	static GameObject Obj(string name, float x, float y, float z, GameObject parent = null)
	{
		// The coordinates are set through transform.position, so they are world positions even
		// when a parent is given, not offsets from the parent.
		GameObject go = new GameObject(name);
		if (parent)
			go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
		return box;
	}

	static AudioSource Source(GameObject go, AudioClip clip)
	{
		AudioSource src = go.AddComponent<AudioSource>();
		// Most callers pass a null clip and set it later, and playOnAwake is off so nothing starts
		// on its own when the scene is built.
		src.playOnAwake = false;
		src.clip = clip;
		return src;
	}

	static AudioClip Clip(string name, float seconds)
	{
		return new AudioClip(name, seconds);
	}

	static MovieTexture Film(string name, float seconds)
	{
		// The film gets its own sound clip of the same length, named after it; for example,
		// LoseMovie's film gets a 5-second "caught by the Huntsman sound".
		return new MovieTexture(name, seconds, Clip(name + " sound", seconds));
	}

	static UISprite Sprite(GameObject go, string spriteName)
	{
		// The sprite sits on a child object named "Sprite", so Button.Awake finds it through
		// GetComponentInChildren.
		UISprite sprite = Obj("Sprite", 0, 0, 0, go).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	static T Widget<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = Obj(name, 0, 0, 0, parent);
		// The sprite is made before the component is added because Button.Awake looks it up when
		// the component is added. It starts as name + "On", so "Play" shows "PlayOn", which is the
		// same as its onState.
		Sprite(go, name + "On");
		return go.AddComponent<T>();
	}

	static LevelSet Set(string name, params string[] scenes)
	{
		LevelSet set = new LevelSet();
		set.name = name;
		// A set with no scene names is not asynchronous: Set("03-Gallery") has no levels, while
		// Set("World", "02-World", "02-WorldProps") holds two scenes.
		set.isAsyncSet = scenes.Length > 0;
		set.levels = scenes;
		return set;
	}

	// ---------------------------------------------------------------- 00-Boot

	static void Boot()
	{
		// AppManager.Awake calls DontDestroyOnLoad on this object, so every manager and child
		// built on App stays loaded through later levels.
		GameObject app = new GameObject("App");
		AppManager am = app.AddComponent<AppManager>();
		am.globalUiCam = Obj("UiCamera", 0, 0, 0, app).AddComponent<Camera>();

		LevelManager lm = app.AddComponent<LevelManager>();
		// The order matches Flags.Levels: MainMenu 0, World 1, Gallery 2, GameOver 3, LoseMovie 4.
		lm.levels = new LevelSet[]
		{
			Set("01-MainMenu"),
			Set("World", "02-World", "02-WorldProps"),
			Set("03-Gallery"),
			Set("04-GameOver"),
			Set("05-LoseMovie"),
		};

		AudioManager audioMgr = app.AddComponent<AudioManager>();
		audioMgr.audioSrc = Source(app, null);
		// AudioManager.ReturnMusic indexes this array by Flags.MusicType, so the order must stay
		// MainMenu, WonGame, GameOverWin, GameOverLose.
		audioMgr.music = new AudioClip[] { Clip("menu music", 60f), Clip("won game music", 20f), Clip("win music", 8f), Clip("lose music", 8f) };

		UiManager ui = app.AddComponent<UiManager>();
		ui.uiSkin = new GUISkin();
		ui.inGameMenu = Obj("InGameMenu", 0, 0, 0, app);
		Obj("Resume", 0, 0, 0, ui.inGameMenu).AddComponent<InGameButton>().buttonMode = Flags.ButtonMode.Resume;
		Obj("MainMenu", 0, 0, 0, ui.inGameMenu).AddComponent<InGameButton>().buttonMode = Flags.ButtonMode.MainMenu;

		app.AddComponent<SavedGamesManager>();

		GameStateManager gsm = app.AddComponent<GameStateManager>();
		GameObject car = Obj("GetawayCar", 30f, 1f, 30f, app);
		// A 4 by 2 by 4 trigger around (30, 1, 30): the player has to walk inside it to reach the
		// car.
		Box(car, 4f, 2f, 4f, true);
		GenericTrigger carTrigger = car.AddComponent<GenericTrigger>();
		carTrigger.messageEnter = "PlayerAtCar";
		// Only objects tagged "Player" send PlayerAtCar, and Player() gives the player that tag.
		carTrigger.filterTags = new string[] { "Player" };
		gsm.finishGameTrigger = car;
		gsm.winSequence = new WinSequence[]
		{
			new WinSequence { name = Flags.Movie.Warning, orphan = Flags.Orphan.Agnes, timing = 1f },
			new WinSequence { name = Flags.Movie.Warning, orphan = Flags.Orphan.Bertie, timing = 1f },
		};

		SndFxManager sfx = app.AddComponent<SndFxManager>();
		// Effects use their own source on a child object, apart from the music source on App and
		// the film source on MovieScreen.
		sfx.audioSrc = Source(Obj("SndFx", 0, 0, 0, app), null);
		sfx.LockedDoorSnd = Clip("locked door", 1f);
		sfx.EntranceOpenSnd = Clip("entrance opens", 2f);
		sfx.EntranceCloseSnd = Clip("entrance closes", 1.5f);
		sfx.GateOpenSnd = Clip("gate opens", 2f);
		sfx.GateCloseSnd = Clip("gate closes", 2f);
		sfx.doorSnds = new AudioClip[] { Clip("door creak", 1.5f) };
		sfx.lockedDoorSnds = new AudioClip[] { Clip("stiff door creak", 2f) };

		MovieManagerMk2 films = app.AddComponent<MovieManagerMk2>();
		// Two orphans times four films (RightToy, WrongToy, Ghost, Warning) gives eight entries.
		// GraveControl, GhostControl and the win sequence name films from this list.
		films.movies = new OrphanMovie[]
		{
			Movie(Flags.Orphan.Agnes, Flags.Movie.RightToy), Movie(Flags.Orphan.Agnes, Flags.Movie.WrongToy),
			Movie(Flags.Orphan.Agnes, Flags.Movie.Ghost), Movie(Flags.Orphan.Agnes, Flags.Movie.Warning),
			Movie(Flags.Orphan.Bertie, Flags.Movie.RightToy), Movie(Flags.Orphan.Bertie, Flags.Movie.WrongToy),
			Movie(Flags.Orphan.Bertie, Flags.Movie.Ghost), Movie(Flags.Orphan.Bertie, Flags.Movie.Warning),
		};
		GameObject screen = Obj("MovieScreen", 0, 0, 0, app);
		MovieControl mc = screen.AddComponent<MovieControl>();
		mc.screen = screen.AddComponent<GUITexture>();
		mc.audioSrc = Source(screen, null);
		// One second per page makes Bertie's three ghost pages last 3 seconds, the length of their
		// sound clip in Movie.
		mc.secondsPerPage = 1f;

		app.AddComponent<ScareManager>();

		// The loader is a separate object, not a child of App, and it is added after every manager
		// on App exists.
		new GameObject("Loader").AddComponent<LevelLoader>();
	}

	static OrphanMovie Movie(Flags.Orphan orphan, Flags.Movie movie)
	{
		OrphanMovie om = new OrphanMovie();
		om.orphan = orphan;
		om.name = movie;
		// Bertie's ghost is drawn as pages, one a second.
		if (orphan == Flags.Orphan.Bertie && movie == Flags.Movie.Ghost)
		{
			om.pages = new System.Collections.Generic.List<Texture> { new Texture("Bertie Ghost page 1"), new Texture("Bertie Ghost page 2"), new Texture("Bertie Ghost page 3") };
			// The clip is 3 seconds long, which fits three pages at the one second per page set on
			// the MovieControl in Boot.
			om.pagesSnd = Clip("Bertie Ghost pages sound", 3f);
		}
		else
			om.movieTx = Film(orphan + " " + movie + " film", 3f);
		return om;
	}

	// ---------------------------------------------------------------- 01-MainMenu

	static void MainMenu()
	{
		GameObject menu = new GameObject("Menu");
		menu.AddComponent<LevelControl>();
		menu.AddComponent<MainMenuControl>();

		PhoneMenuControl pmc = menu.AddComponent<PhoneMenuControl>();
		// The phone starts 5 units below the origin. The menu position moves it up to the origin,
		// turns it 180 degrees about Y over one second, and takes it back down to -5 at the end.
		pmc.actualPhoneModel = Obj("Phone", 0f, -5f, 0f);
		PhonePosition pp = new PhonePosition();
		pp.name = "Menu";
		pp.startPosition = new Vector3(0f, -5f, 0f);
		pp.endPosition = Vector3.zero;
		pp.finishPosition = new Vector3(0f, -5f, 0f);
		pp.endEulers = new Vector3(0f, 180f, 0f);
		pp.timeInSeconds = 1f;
		pmc.phonePositions = new PhonePosition[] { pp };

		GameObject main = Obj("MainPage", 0, 0, 0, pmc.actualPhoneModel);
		foreach (string name in new string[] { "Play", "Save", "Quit", "Controls", "Sex", "Tatts" })
		{
			// Each button's sprite names follow its label, so "Save" switches between "SaveOn" and
			// "SaveOff".
			Button b = Widget<Button>(name, main);
			b.onState = name + "On";
			b.offState = name + "Off";
		}
		foreach (string name in new string[] { "Standard", "Tech", "Pink" })
		{
			// The three skin buttons are built in the same order as the three textures in
			// skin.skins below.
			Widget<GroupButton>(name, main).onState = name + "On";
		}
		Widget<LoadGalleryButton>("Gallery", main).pmc = pmc;
		Widget<LoadCreditsButton>("Credits", main).pmc = pmc;
		GameObject controls = Obj("ControlsPage", 0, 0, 0, pmc.actualPhoneModel);
		// The controls page gets a plain Button named Back, not a BackButton, so clicking it
		// raises UiButtonClicked instead of loading the main menu.
		Widget<Button>("Back", controls);
		pmc.mainDialogWidgets = new GameObject[] { main };
		pmc.settingsWidgets = new GameObject[] { Obj("SettingsPage", 0, 0, 0, pmc.actualPhoneModel) };
		pmc.controlsWidgets = new GameObject[] { controls };

		PhoneSkinControl skin = pmc.actualPhoneModel.AddComponent<PhoneSkinControl>();
		skin.phoneSkin = new Material(Shader.Find("Diffuse"));
		skin.skins = new Texture[] { new Texture("standard skin"), new Texture("tech skin"), new Texture("pink skin") };
	}

	// ---------------------------------------------------------------- the world, first scene

	static void World()
	{
		Obj("WorldControl", 0, 0, 0).AddComponent<LevelControl>().isMainGameWorld = true;

		GameObject ground = Obj("Ground", 0f, -0.5f, 0f);
		// A 1-unit-thick box centred at y -0.5 puts the ground's top surface at y 0.
		Box(ground, 200f, 1f, 200f, false);
		ground.layer = GroundLayer;

		// The player, the culling areas and the Huntsman are built before the orphan and UI
		// managers in this scene.
		Player();
		Culling();
		Huntsman();

		OrphanManager om = Obj("OrphanManager", 0, 0, 0).AddComponent<OrphanManager>();
		Ghost("AgnesGhost", Flags.Orphan.Agnes, -30f, 10f);
		Ghost("BertieGhost", Flags.Orphan.Bertie, -30f, -10f);

		InGameUiManager igu = Obj("InGameUi", 0, 0, 0).AddComponent<InGameUiManager>();
		igu.healthBar = Obj("HealthBar", 0, 0, 0, igu.gameObject);
		igu.healthBarFill = Obj("HealthBarFill", 0, 0, 0, igu.healthBar);

		InGameHelpManager help = Obj("InGameHelp", 0, 0, 0).AddComponent<InGameHelpManager>();
		HelpItem hint = new HelpItem();
		hint.name = "Press <Drop> to #put the toy down*";
		hint.which = Flags.InGameHelpTextFlags.Drop;
		hint.displayDelay = 3f;
		help.helpItems = new HelpItem[] { hint };
	}

	static void Player()
	{
		GameObject player = Obj("Player", 0f, 0.9f, 0f);
		player.tag = "Player";
		player.layer = 11;
		// The capsule is centred at 0.9 + 0.2 = 1.1 with a half-height of 0.9, so it spans from y
		// 0.2 to y 2.0 above the ground.
		CapsuleCollider body = player.AddComponent<CapsuleCollider>();
		body.radius = 0.4f;
		body.height = 1.8f;
		body.center = new Vector3(0f, 0.2f, 0f);
		// Kinematic, so physics does not move the player; Host's move command sets its position
		// directly.
		player.AddComponent<Rigidbody>().isKinematic = true;
		PlayerManagerMk2 pm = player.AddComponent<PlayerManagerMk2>();
		player.AddComponent<vp_FPPlayerEventHandler>();
		player.AddComponent<CullingSystemControl>();
		player.AddComponent<PlayerHuntsmanInteractionControl>();

		GameObject cam = Obj("PlayerCamera", 0f, 2.5f, 0f, player);
		cam.AddComponent<Camera>();
		// WorldProps tags the front door "Door", the maze gates "Gate" and the chest "Prop".
		cam.AddComponent<CameraTargetingControl>().tagsOfInterest = new string[] { "Door", "Window", "Gate", "Prop" };

		ArmControl arms = Obj("Arms", 0f, 2f, 0.3f, player).AddComponent<ArmControl>();
		arms.femaleArm = Obj("FemaleArm", 0f, 2f, 0.3f, arms.gameObject);
		arms.maleArm = Obj("MaleArm", 0f, 2f, 0.3f, arms.gameObject);
		arms.femaleArm.AddComponent<Animator>();
		arms.maleArm.AddComponent<Animator>();
		arms.femaleHand = Obj("FemaleHand", 0f, 2f, 0.5f, arms.femaleArm);
		arms.maleHand = Obj("MaleHand", 0f, 2f, 0.5f, arms.maleArm);
		arms.handheldObjectPivotF = Obj("ToyPivotF", 0f, 2f, 0.6f, arms.femaleHand).transform;
		arms.handheldObjectPivotM = Obj("ToyPivotM", 0f, 2f, 0.6f, arms.maleHand).transform;
		pm.armControl = arms;

		PhoneInHandControl phone = Obj("PhoneInHand", 0.3f, 2f, 0.4f, player).AddComponent<PhoneInHandControl>();
		phone.flashLights = new Light[] { Obj("Torch", 0.3f, 2f, 0.5f, phone.gameObject).AddComponent<Light>() };
		phone.phoneCamera = Obj("PhoneCamera", 0.3f, 2f, 0.5f, phone.gameObject).AddComponent<Camera>();
		phone.phoneScreen = Obj("PhoneScreen", 0.3f, 2f, 0.4f, phone.gameObject);
		phone.phoneScreen.AddComponent<Renderer>();
		phone.phoneCameraView = new RenderTexture("phone camera view");
		pm.phoneInHand = phone;
	}

	static void Culling()
	{
		Obj("OCSManager", 0, 0, 0).AddComponent<OCSManager>();
		// Each box is centred on x with the given width, so OutsideGrounds spans x -20 to 39.5 and
		// HouseHall spans 40 to 60. The front door at x 39 falls in the outside area.
		Quadrant("OutsideGrounds", 9.75f, 59.5f);
		OCSQuadrantControl house = Quadrant("HouseHall", 50f, 20f);
		house.onPlayerLeftTurnOff = true;
		GameObject hall = Obj("Hall", 50f, 2f, 0f);
		hall.transform.localScale = new Vector3(18f, 4f, 18f);
		hall.AddComponent<Renderer>();
		// A 1-unit box on an object scaled 18 by 4 by 18 covers the hall's full scaled size.
		Box(hall, 1f, 1f, 1f, true);
		hall.AddComponent<OCSRoomControl>();

		BgAudioControl bg = Obj("Ambience", 0, 0, 0).AddComponent<BgAudioControl>();
		Source(bg.gameObject, null);
		bg.outside = Clip("wind outside", 30f);
		bg.inside = Clip("creaking house", 30f);
		bg.cellar = Clip("dripping cellar", 30f);
	}

	static OCSQuadrantControl Quadrant(string name, float x, float width)
	{
		GameObject q = Obj(name, x, 2f, 0f);
		q.tag = "OrphanageQuadrant";
		Box(q, width, 4f, 60f, true);
		// Each quadrant is a trigger 4 units high and 60 deep, tagged "OrphanageQuadrant". It is
		// returned so the caller can set flags on it.
		return q.AddComponent<OCSQuadrantControl>();
	}

	static void Huntsman()
	{
		HuntsmanManager hm = Obj("HuntsmanManager", 0, 0, 0).AddComponent<HuntsmanManager>();
		hm.mazeStartPt = Obj("MazeStart", -40f, 1f, 0f);
		// These waypoints are found only by their tags; HideSpot is tagged as a nav point too.
		Obj("HuntsmanPt1", -50f, 1f, 10f).tag = "HuntsmanPt";
		Obj("NavPt1", -45f, 1f, 5f).tag = "HuntsmanNavPt";
		Obj("NavPt2", -45f, 1f, -5f).tag = "HuntsmanNavPt";
		Obj("HideSpot", -50f, 1f, -10f).tag = "HuntsmanNavPt";

		// The Huntsman starts on HuntsmanPt1, at (-50, 1, 10).
		GameObject h = Obj("Huntsman", -50f, 1f, 10f);
		h.tag = "Huntsman";
		h.AddComponent<Rigidbody>().isKinematic = true;
		NavMeshAgent agent = h.AddComponent<NavMeshAgent>();
		agent.stoppingDistance = 1f;
		HuntsmanMecanimControl hmc = h.AddComponent<HuntsmanMecanimControl>();
		HuntsmanHuntingControl hhc = h.AddComponent<HuntsmanHuntingControl>();
		hhc.castFrom = h.transform;
		hhc.healthZapperTrigger = Obj("Zapper", -50f, 1f, 10f, h);
		Box(hhc.healthZapperTrigger, 4f, 2f, 4f, true);
		hhc.healthZapperTriggerInside = Obj("ZapperInside", -50f, 1f, 10f, h);
		// The inner 3 by 3 zapper trigger sits inside the outer 4 by 4 one at the same position.
		Box(hhc.healthZapperTriggerInside, 3f, 2f, 3f, true);

		hmc.mesh = Obj("Mesh", -50f, 1f, 10f, Obj("Body", -50f, 1f, 10f, h));
		hmc.mesh.AddComponent<Renderer>();
		hmc.hidingRock = Obj("HidingRock", -50f, 0.5f, 10f, h);
		// The hiding rock starts inactive.
		hmc.hidingRock.SetActive(false);
		hmc.environSndSrc = Source(Obj("HuntsmanVoice", -50f, 1f, 10f, h), null);
		hmc.ticking = Source(Obj("HuntsmanClock", -50f, 1f, 10f, h), null);
		hmc.breathSndFx = Clip("huntsman breathing", 4f);
		hmc.tickingSndFx = Clip("clock ticking", 2f);
		hmc.fallingSndFx = Clip("huntsman falls", 2f);
		hmc.appearingSndFx = Clip("huntsman appears", 2f);
		hmc.disappearingSndFx = Clip("huntsman vanishes", 2f);
		hmc.dustParticles = Obj("Dust", -50f, 0f, 10f, h).AddComponent<ParticleEmitter>();

		GameObject poof = new GameObject("Poof");
		poof.AddComponent<SpecialFxControl>().emitters = new ParticleEmitter[] { poof.AddComponent<ParticleEmitter>() };
		// The Poof is registered under the path "Prefabs/Poof", so Resources.Load can find it, and
		// it is also handed to the Huntsman directly.
		Resources.Register("Prefabs/Poof", poof);
		hmc.poof = poof.transform;
	}

	static void Ghost(string name, Flags.Orphan orphan, float x, float z)
	{
		GameObject g = Obj(name, x, 1f, z);
		g.tag = "GhostMaze";
		Box(g, 1f, 2f, 1f, true);
		GhostControl gc = g.AddComponent<GhostControl>();
		gc.orphan = orphan;
		// Each ghost plays its orphan's Ghost film from the list built in Boot.
		gc.movie = Flags.Movie.Ghost;
	}

	// ---------------------------------------------------------------- the world, second scene

	static void WorldProps()
	{
		GameObject chest = Obj("Chest", 3f, 0.5f, 3f);
		chest.tag = "Prop";
		Box(chest, 1f, 1f, 1f, false);
		OpenPropControl opc = chest.AddComponent<OpenPropControl>();
		opc.anim = chest.AddComponent<Animator>();
		opc.sndFx = Clip("chest lid", 1f);
		// The key sits at (3, 3), the chest's own spot, belongs to no orphan and becomes the
		// chest's hidden item.
		opc.hiddenItem = Toy("Key", Flags.Orphan.None, Flags.ToyType.KeyToMaze, 3f, 3f);

		Toy("Teddy", Flags.Orphan.Agnes, Flags.ToyType.Teddy, 5f, 10f);
		Toy("Doll", Flags.Orphan.Bertie, Flags.ToyType.Doll, 5f, -10f);
		// Each grave shares its z with its orphan's toy: Agnes at +10, Bertie at -10.
		Grave("AgnesGrave", Flags.Orphan.Agnes, 20f, 10f);
		Grave("BertieGrave", Flags.Orphan.Bertie, 20f, -10f);

		GameObject door = Obj("FrontDoor", 39f, 1f, 5f);
		door.tag = "Door";
		Box(door, 1f, 2f, 0.2f, false);
		door.AddComponent<Renderer>();
		EntranceDoorControl edc = door.AddComponent<EntranceDoorControl>();
		edc.locked = false;
		edc.openY = 90f;

		GameObject portrait = Obj("AgnesPortrait", 45f, 1.5f, 5f);
		Box(portrait, 1f, 1f, 0.1f, false);
		portrait.AddComponent<PortraitControlMk2>().orphan = Flags.Orphan.Agnes;
		GameObject recording = new GameObject("agnes");
		Source(recording, Clip("Agnes's story", 30f));
		// Registered under "SndPrefabs/agnes", so Resources.Load can find Agnes's story by that
		// path.
		Resources.Register("SndPrefabs/agnes", recording);

		GameObject gates = Obj("MazeGates", -15f, 1f, 0f);
		gates.tag = "Gate";
		Box(gates, 1f, 2f, 6f, false);
		MazeGatesControl mgc = gates.AddComponent<MazeGatesControl>();
		mgc.doorPivots = new GameObject[] { Obj("GateLeft", -15f, 1f, 2.5f, gates), Obj("GateRight", -15f, 1f, -2.5f, gates) };
		// Opposite angles make the two gate halves, 2.5 units either side of centre, swing apart.
		// Opening takes 2 seconds, as long as the open sound.
		mgc.openYs = new float[] { 90f, -90f };
		mgc.openGatesTimeInSecs = 2f;
		mgc.openGatesSnd = Clip("maze gates open", 2f);
		mgc.lockedSnd = Clip("gates rattle", 1f);
	}

	static GameObject Toy(string name, Flags.Orphan orphan, Flags.ToyType toy, float x, float z)
	{
		GameObject go = Obj(name, x, 0.25f, z);
		// A 0.5 box centred at y 0.25 rests on the ground top at y 0, and yOffset keeps that same
		// half height above the ground.
		Box(go, 0.5f, 0.5f, 0.5f, true);
		PickupControl puc = go.AddComponent<PickupControl>();
		puc.pickupBelongsTo = orphan;
		puc.properToy = toy;
		puc.layerMask = 1 << GroundLayer;
		puc.yOffset = 0.25f;
		return go;
	}

	static void Grave(string name, Flags.Orphan orphan, float x, float z)
	{
		GameObject go = Obj(name, x, 0.5f, z);
		// A 1-unit-high trigger centred at y 0.5 sits on the ground surface.
		Box(go, 2f, 1f, 2f, true);
		GraveControl gc = go.AddComponent<GraveControl>();
		gc.whoseGrave = orphan;
		gc.rightToyMovie = Flags.Movie.RightToy;
		gc.wrongToyMovie = Flags.Movie.WrongToy;
	}

	// ---------------------------------------------------------------- the other levels

	static void Gallery()
	{
		Obj("GalleryControl", 0, 0, 0).AddComponent<LevelControl>();
		Widget<BackButton>("Back", null);
		foreach (Flags.Orphan orphan in new Flags.Orphan[] { Flags.Orphan.Agnes, Flags.Orphan.Bertie })
		{
			// The names come out as "AgnesPortrait" and "BertiePortrait", and each button gets its
			// own 20-second recording below.
			GalleryPortraitButton gpb = Widget<GalleryPortraitButton>(orphan + "Portrait", null);
			gpb.onState = "PortraitPlay";
			gpb.offState = "PortraitPause";
			Source(gpb.gameObject, Clip(orphan + " recording", 20f));
		}
	}

	static void GameOver()
	{
		Obj("GameOverControl", 0, 0, 0).AddComponent<LevelControl>();
	}

	static void LoseMovie()
	{
		GameObject go = Obj("LoseMovieControl", 0, 0, 0);
		go.AddComponent<LevelControl>();
		MovieTexture film = Film("caught by the Huntsman", 5f);
		// The source plays the film's own 5-second sound, and timeToCredits matches that length.
		Source(go, film.audioClip);
		PlayMovie pm = go.AddComponent<PlayMovie>();
		pm.movTexture = film;
		pm.timeToCredits = 5f;
	}
}
