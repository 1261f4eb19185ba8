/*
 * Builds in code the objects that each scene's scripts look up by name, tag or field, wired as the
 * editor would. Program registers startUp, mainMenu, selectionScreen and mainLevel at Host.scenes
 * 0 to 3, so a script's Application.LoadLevel number, such as 3 for the main level, reaches the
 * matching builder. Scene builders use make and add for named, tagged, parented objects, and
 * prefab for objects from Host.prefab. Smaller builders fit those prefabs with the components and
 * named children their scripts reach for.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The host's part of the scenes the run passes through: the objects the scripts look up by name,
/// wired as the editor would. Models, art and sounds are blank placeholders.
/// </summary>
public static class Scenes {

	/// <summary>
	/// SetActive runs last, so an object made inactive already has its name, tag and parent.
	/// </summary>
	public static GameObject make (string name, GameObject parent = null, string tag = "Untagged", bool active = true) {
		GameObject go = new GameObject (name);
		go.tag = tag;
		if (parent != null) {
			// Parenting lets scripts reach children by name through FindChild, as with "model",
			// "PizzaTarget" and "PlayerCollider".
			go.transform.SetParent (parent.transform);
		}
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Returns the new component rather than its object; callers reach the object through
	/// .gameObject.
	/// </summary>
	public static T add<T> (string name, GameObject parent = null, string tag = "Untagged") where T : Component, new() {
		return make (name, parent, tag).AddComponent<T> ();
	}

	/// <summary>
	/// Tags the object that Host.prefab returns with the given tag, "Untagged" by default.
	/// </summary>
	static GameObject prefab (string name, string tag = "Untagged") {
		GameObject go = Host.prefab (name);
		go.tag = tag;
		return go;
	}

	static Texture[] textures (int count) {
		Texture[] all = new Texture[count];
		for (int i = 0; i < count; i++) {
			// Each entry is its own 1x1 texture, so entries of one array are distinct objects.
			all[i] = new Texture2D (1, 1);
		}
		return all;
	}

	static Color32[] colors (int count) {
		Color32[] all = new Color32[count];
		for (int i = 0; i < count; i++) {
			// Only the red channel varies, 20 per index: entry 3 is (60, 100, 200, 255). The
			// largest count used is 12, whose last red is 220, which still fits the byte cast.
			all[i] = new Color32 ((byte)(i * 20), 100, 200, 255);
		}
		return all;
	}

	/// <summary>
	/// Adds two children, "model" with an Animation and "mesh" with the renderer, and returns that
	/// renderer; walker and customerPrefab look up "model" by name afterwards.
	/// </summary>
	static T withModel<T> (GameObject go) where T : Renderer, new() {
		make ("model", go).AddComponent<Animation> ();
		return make ("mesh", go).AddComponent<T> ();
	}

	/// <summary>Scene 0: the "GameMaster" object, its pools and the outfit's art.</summary>
	public static void startUp () {
		// GameMaster's Awake calls DontDestroyOnLoad, so this object and every component added
		// here stay across scene loads; later scenes find it as "GameMaster".
		GameObject master = make ("GameMaster");
		master.AddComponent<GameMaster> ();
		ObjectPool pool = master.AddComponent<ObjectPool> ();
		LoadSelections outfit = master.AddComponent<LoadSelections> ();
		master.AddComponent<SaveGame> ();
		master.AddComponent<SharingMaster> ();

		pool.PoolHolder = make ("PoolHolder", master).transform;
		pool.coin = pickup ("Coin", "CoinPickup");
		pool.strawObject = prefab ("Straw");
		pool.cowsRunning = new GameObject[] {cow ("CowRunning1"), cow ("CowRunning2")};
		pool.boostPad = pickup ("BoostPad", "boostpad");
		pool.pizzaBox = pickup ("PizzaPickup", "pizzaPickup");
		pool.battery = pickup ("Battery", "batteryPickup");
		pool.cars = new GameObject[] {car<Car> ("Car1"), car<Car> ("Car2")};
		pool.rigidCars = new GameObject[] {car<CarWithRigidBody> ("RigidCar")};
		pool.wChars = new GameObject[] {walker ()};
		// One customer prefab is shared by every house, city and farm block.
		GameObject customer = customerPrefab ();
		pool.levelBlocksRes = blocks ("HouseBlock", 4, customer);
		pool.levelBlocksCity = blocks ("CityBlock", 4, customer);
		pool.levelBlockFarm = blocks ("FarmBlock", 2, customer);
		// Road pieces get a null customer, so they get no ObjectScroller and no pizza target.
		pool.levelBlocksResRoads = blocks ("Crossroad", 2, null);
		pool.levelBlocksFarmRoads = blocks ("FarmRoad", 3, null);

		// Each outfit array is filled with blank textures or generated colours, one per entry.
		outfit.topTextures = textures (3);
		outfit.helmetTextures = textures (6);
		outfit.paintJobs = textures (5);
		outfit.pantsTextures = textures (4);
		outfit.shoeTextures = textures (1);
		outfit.basicShoeColors = colors (10);
		outfit.basicHelmetColors = colors (10);
		outfit.basicShirtColors = colors (12);
		outfit.scooterBSColors = colors (10);
		outfit.scooterPSColors = colors (2);
	}

	static GameObject pickup (string name, string tag) {
		GameObject go = prefab (name, tag);
		go.AddComponent<Collider> ();
		go.AddComponent<Rigidbody> ();
		go.AddComponent<AudioSource> ();
		Pickup script = go.AddComponent<Pickup> ();
		// The smoke puff child starts inactive.
		script.smokePuff = make ("SmokePuff", go, "Untagged", false);
		script.landSound = new AudioClip ("land");
		return go;
	}

	static GameObject cow (string name) {
		GameObject go = prefab (name, "obstacle");
		go.AddComponent<Collider> ();
		// The cow's model is a child; the second GetComponent reads back the same CowRunning to
		// give that model an Animation.
		go.AddComponent<CowRunning> ().cowGObj = make ("model", go);
		go.GetComponent<CowRunning> ().cowGObj.AddComponent<Animation> ();
		return go;
	}

	static GameObject car<T> (string name) where T : Car, new() {
		GameObject go = prefab (name);
		go.AddComponent<T> ();
		go.AddComponent<Rigidbody> ();
		// The collider and the "obstaclecar" tag sit on the "body" child, not on the car's root,
		// which holds only the script and the Rigidbody.
		make ("body", go, "obstaclecar").AddComponent<Collider> ();
		return go;
	}

	static GameObject walker () {
		GameObject go = prefab ("Walker");
		OldLadyWalking script = go.AddComponent<OldLadyWalking> ();
		script.meshObj = withModel<SkinnedMeshRenderer> (go).gameObject;
		script.oldLadyGO = go.transform.FindChild ("model").gameObject;
		script.textures = new Texture2D[] {new Texture2D (1, 1)};
		return go;
	}

	static GameObject customerPrefab () {
		GameObject go = prefab ("Customer");
		go.AddComponent<AudioSource> ();
		OldLadyPizzaTarget script = go.AddComponent<OldLadyPizzaTarget> ();
		script.meshObj = withModel<SkinnedMeshRenderer> (go).gameObject;
		script.oldLadyGO = go.transform.FindChild ("model").gameObject;
		script.textures = new Texture2D[] {new Texture2D (1, 1)};
		script.yaySound = new AudioClip ("yay");
		return go;
	}

	/// <summary>Street pieces; with a customer, house blocks with a hidden pizza target beside the road.</summary>
	static GameObject[] blocks (string name, int count, GameObject customer) {
		GameObject[] all = new GameObject[count];
		for (int i = 0; i < count; i++) {
			// Names run from name + 0, so "HouseBlock" with count 4 gives "HouseBlock0" to
			// "HouseBlock3", each tagged "levelBlock".
			GameObject go = all[i] = prefab (name + i, "levelBlock");
			go.AddComponent<Collider> ();
			if (customer != null) {
				ObjectScroller scroller = go.AddComponent<ObjectScroller> ();
				scroller.customers = new GameObject[] {customer};
				// The customer spot sits 5 units along local x, one unit beyond the pizza target
				// at 4.
				scroller.customerSpawnSpot = make ("CustomerSpot", go).transform;
				scroller.customerSpawnSpot.localPosition = new Vector3 (5, 0, 0);
				// The target starts inactive; Program.contacts finds it in each pooled house block
				// under this name and aims at it only once it is active.
				scroller.pizzaTarget = make ("PizzaTarget", go, "pizzatarget", false);
				scroller.pizzaTarget.AddComponent<Collider> ();
				scroller.pizzaTarget.AddComponent<PizzaTarget> ();
				scroller.pizzaTarget.transform.localPosition = new Vector3 (4, 0, 0);
			}
		}
		return all;
	}

	/// <summary>The rider's outfit and scooter parts that LoadSelections finds by name.</summary>
	public static GameObject outfitParts (GameObject hero) {
		// The head, top, pants and shoe parts carry SkinnedMeshRenderers; the helmets and scooter
		// parts carry MeshRenderers.
		foreach (string part in new string[] {"head1", "head2", "top1", "top2", "pants1", "shoes1"}) {
			make (part, hero).AddComponent<SkinnedMeshRenderer> ();
		}
		GameObject scooter = make ("scooter", hero);
		foreach (string part in new string[] {"helmet1", "helmet2"}) {
			// The helmets are children of the hero itself, not of "scooter".
			make (part, hero).AddComponent<MeshRenderer> ();
		}
		foreach (string part in new string[] {"body", "EngineUpgrade1", "EngineUpgrade2", "EngineUpgrade3", "EngineUpgrade4",
			"EngineUpgrade005", "batteryHolder", "battery1", "battery2", "battery3", "battery4", "battery5", "battery6"}) {
			make (part, scooter).AddComponent<MeshRenderer> ();
		}
		// Returns the hero it was given, so mainMenu can assign the call straight to heroObj.
		return hero;
	}

	/// <summary>Scene 1: the main menu.</summary>
	public static void mainMenu () {
		// Program finds this object as "MainMenu" and calls loadSelectionScreen on its
		// MainMenuCtl.
		GameObject menu = make ("MainMenu");
		menu.AddComponent<AudioSource> ();
		MainMenuCtl ctl = menu.AddComponent<MainMenuCtl> ();
		ctl.clickGoodSound = new AudioClip ("clickGood");
		ctl.clickBadSound = new AudioClip ("clickBad");
		ctl.heroObj = outfitParts (make ("TitleHero"));
		ctl.heroObj.AddComponent<Animation> ();
		ctl.heroObj.AddComponent<TitleHero> ();
		ctl.eSystem = make ("EventSystem");
		ctl.eSystem.AddComponent<EventSystem> ();
		ctl.panelMain = make ("PanelMain");
		// Only PanelMain starts active; the credits, exit and options panels start hidden.
		ctl.panelCredits = make ("PanelCredits", null, "Untagged", false);
		ctl.panelExit = make ("PanelExit", null, "Untagged", false);
		ctl.panelOptions = make ("PanelOptions", null, "Untagged", false);
		ctl.buttonMainPlay = make ("ButtonPlay", ctl.panelMain);
		ctl.buttonCreditsMenu = make ("ButtonCreditsMenu", ctl.panelCredits);
		ctl.buttonExitYes = make ("ButtonExitYes", ctl.panelExit);
		ctl.buttonOptionsSound = make ("ButtonOptionsSound", ctl.panelOptions);
		// The sound button and the options sound button are the same object.
		ctl.buttonSound = ctl.buttonOptionsSound;
		// Text must be added before LocalizedText, since LocalizedText.forceUpdate writes through
		// GetComponent<Text>.
		ctl.buttonSound.AddComponent<Text> ();
		ctl.buttonSound.AddComponent<LocalizedText> ().keyValue = "OPTIONS_SOUNDON";
	}

	/// <summary>Scene 2: the selection screen, with the script of its go button.</summary>
	public static void selectionScreen () {
		// Program finds this object as "SelectionScreen" and calls loadMainLevel, which loads
		// scene 3.
		add<SelectionScreen> ("SelectionScreen");
	}

	/// <summary>Scene 3: the main level, with the level select, the rider and the street's start.</summary>
	public static void mainLevel () {
		GameObject canvas = make ("ControlsCanvas");
		canvas.AddComponent<AudioSource> ();
		// Car, HeroController and Program all find MainLevelCtl through the "ControlsCanvas" name.
		MainLevelCtl ctl = canvas.AddComponent<MainLevelCtl> ();
		// MainLevelCtl.endGame reaches both AchievementTracker and TallyValue with GetComponent,
		// so they must share its object.
		canvas.AddComponent<AchievementTracker> ();
		TallyValue tally = canvas.AddComponent<TallyValue> ();
		// Four tally slots, one for each value endGame passes to tallyScores: score, bucks,
		// deliveries and missed deliveries.
		tally.valueObjs = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			tally.valueObjs[i] = ui<Text> ("Tally" + i, canvas);
			tally.valueObjs[i].AddComponent<Animator> ();
			tally.valueObjs[i].AddComponent<TextValue> ();
		}
		tally.tallySound = new AudioClip ("tally");
		tally.tallyFinishedSound = new AudioClip ("tallyFinished");
		tally.tallyFinishedBadSound = new AudioClip ("tallyFinishedBad");
		// These panels start hidden. MainLevelCtl.Start shows the level select unless the level is
		// a restart, and endGame shows either the bonus prompt or the game-over panel.
		ctl.levelSelectPanel = make ("LevelSelect", canvas, "Untagged", false);
		ctl.bonusPromptPanel = make ("BonusPrompt", canvas, "Untagged", false);
		ctl.gameOverPanel = make ("GameOver", canvas, "Untagged", false);
		// pauseGame and resumeGame set the "open" and "close" bools on this Animator.
		ctl.pausePanel = ui<Animator> ("PauseMenu", canvas);
		ctl.pausePanel.AddComponent<PmBg> ();
		ctl.scoreText = ui<Text> ("ScoreText", canvas);
		ctl.bucksText = ui<Text> ("BucksText", canvas);
		ctl.pizzasText = ui<Text> ("PizzasText", canvas);
		ctl.finishText = ui<Text> ("FinishText", canvas);
		// endGame later overwrites this key with "FINISH_" plus the finish type and calls
		// forceUpdate.
		ctl.finishText.AddComponent<LocalizedText> ().keyValue = "FINISH_2";
		ctl.announceText = ui<Animator> ("Announce", canvas);
		ctl.announceText.AddComponent<Announce> ();

		GameObject hero = make ("GameHero", null, "Player");
		HeroController rider = hero.AddComponent<HeroController> ();
		// Program reaches this child through hero.FindChild("PlayerCollider") and sends it
		// OnCollisionEnter.
		add<PlayerCollider> ("PlayerCollider", hero).gameObject.AddComponent<Collider> ();
		rider.throwPoint = make ("ThrowPoint", hero).transform;
		// throwPizza instantiates the box at this point, one unit up and one ahead of the hero.
		rider.throwPoint.localPosition = new Vector3 (0, 1, 1);
		rider.pizzaBox = pizzaBoxPrefab ();
		rider.crashObject = prefab ("Wreck");
		rider.crashObject.AddComponent<Rigidbody> ();
		rider.crashObject.AddComponent<CrashForce> ();
		// showPickup sets the "pickup" bool on these Animators.
		rider.pizzaGui = ui<Animator> ("PizzaGui", canvas);
		rider.batteryGui = ui<Animator> ("BatteryGui", canvas);
		rider.coinGui = ui<Animator> ("CoinGui", canvas);
		foreach (GameObject gui in new GameObject[] {rider.pizzaGui, rider.batteryGui, rider.coinGui}) {
			gui.AddComponent<GuiAnimation> ();
		}
		ctl.hero = hero.transform;
		// Rides 12 units behind the hero in its local space; Program.contacts sends OnTriggerEnter
		// for each active block whose z is lower than this ender's.
		add<LevelBlockEnder> ("LevelBlockEnder", hero).transform.localPosition = new Vector3 (0, 0, -12);

		GameObject spawnerObj = make ("LevelSpawner");
		spawnerObj.AddComponent<AudioSource> ();
		StreeSpawner spawner = spawnerObj.AddComponent<StreeSpawner> ();
		spawner.heroObj = hero.transform;
		// MainLevelCtl.Update compares the hero's z with previousBlock's z minus streamDistance
		// (30). With both at 0, 0 > -30 holds, so street loading begins on the first frame after
		// the level starts.
		spawner.previousBlock = make ("StartBlock", null, "initLevelBlock");
		spawner.pizzaPlaceFinish = prefab ("PizzaPlace", "levelBlock");
		spawner.pizzaPlaceFinish.AddComponent<ObjectScroller> ();
		spawner.pizzaPlaceFinish.AddComponent<Collider> ();
		spawner.highscoreObj = prefab ("Trophy");
		spawner.highscoreObj.AddComponent<AudioSource> ();
		spawner.highscoreObj.AddComponent<Rigidbody> ();
		spawner.highscoreObj.AddComponent<HighScore> ().smokePuff = make ("SmokePuff", spawner.highscoreObj, "Untagged", false);
		spawner.pickupsXs = new Transform[3];
		for (int i = 0; i < 3; i++) {
			spawner.pickupsXs[i] = make ("PickupX" + i).transform;
			// The three pickup lanes sit at x = -1, 0 and 1.
			spawner.pickupsXs[i].position = new Vector3 (i - 1, 0, 0);
		}

		Timer timer = add<Timer> ("Timer");
		timer.gameObject.AddComponent<AudioSource> ();
		timer.timeText = ui<Text> ("TimeText", canvas);
		timer.levelController = canvas;
		timer.soundTick = new AudioClip ("tick");
		// beginLevel starts this timer with the level's seconds, and endGame stops its "timer"
		// coroutine.
		ctl.timer = timer;

		IntroCamera intro = add<IntroCamera> ("IntroCamera");
		intro.gameObject.AddComponent<Camera> ();
		intro.gameObject.AddComponent<SmoothFollow2> ();
		intro.cameras = new Camera[] {intro.GetComponent<Camera> ()};
		// Three tour stops; the last is the hero itself.
		intro.targets = new Transform[] {make ("TourHouse").transform, make ("TourPark").transform, hero.transform};
		// MainLevelCtl.Start runs the intro unless the level is a restart, and beginLevel stops
		// it.
		ctl.introCamera = intro;
	}

	static GameObject ui<T> (string name, GameObject canvas) where T : Component, new() {
		// Returns the object, for fields typed GameObject.
		return add<T> (name, canvas).gameObject;
	}

	static GameObject pizzaBoxPrefab () {
		// Program.contacts finds the thrown copy as "PizzaBox(Clone)", so this name must stay.
		GameObject go = prefab ("PizzaBox");
		go.AddComponent<Rigidbody> ();
		go.AddComponent<AudioSource> ();
		go.AddComponent<Collider> ();
		PizzaBox box = go.AddComponent<PizzaBox> ();
		box.successObject = prefab ("Success");
		box.splattObject = prefab ("Splat");
		box.throwSound = new AudioClip ("throw");
		return go;
	}
}
