using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the engine's part: starts the game, goes from the title through the selection screen and
/// the level select to level 1, rides it to the end of its time and reports the contacts that the
/// physics engine would, prints what the game computed, then goes back to the main menu.
/// </summary>
public static class Program {

	const float step = 0.02f;

	public static void Main () {
		Host.reset ();
		Host.scenes[0] = Scenes.startUp;
		Host.scenes[1] = Scenes.mainMenu;
		Host.scenes[2] = Scenes.selectionScreen;
		Host.scenes[3] = Scenes.mainLevel;
		Application.LoadLevel (0);
		while (Application.loadedLevel != 1) {
			Host.step (step);
		}
		GameObject master = GameObject.Find ("GameMaster");
		ObjectPool pool = master.GetComponent<ObjectPool> ();
		System.Console.WriteLine ("start-up: " + pool.carsList.Count + " cars, " + pool.cowsRunningList.Count + " cows, "
			+ pool.levelBlockResList.Count + " house blocks pooled, title loaded");
		Host.run (1f, step);
		System.Console.WriteLine ("main menu: store started " + Soomla.Store.SoomlaStore.Initialized + ", hero shown " + GameObject.Find ("TitleHero").activeSelf);

		// The player presses Play, the selection screen's go button, then level 1's button.
		GameObject.Find ("MainMenu").GetComponent<MainMenuCtl> ().loadSelectionScreen ();
		Host.run (1f, step);
		GameObject.Find ("SelectionScreen").GetComponent<SelectionScreen> ().loadMainLevel ();
		Host.run (1f, step);
		System.Console.WriteLine ("level select shown: " + GameObject.Find ("LevelSelect").activeSelf);
		GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl> ().startLevel (1);
		Host.step (step);
		MainLevelCtl level = GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl> ();
		System.Console.WriteLine ("level 1: " + level.passScore + " deliveries in " + level.levelTime + " s");
		Transform hero = GameObject.Find ("GameHero").transform;
		GameObject rider = hero.FindChild ("PlayerCollider").gameObject;
		GameObject ender = GameObject.Find ("LevelBlockEnder");
		List<GameObject> pickups = new List<GameObject> (pool.pickupList);
		pickups.AddRange (pool.coinList);
		List<GameObject> blocks = new List<GameObject> (pool.levelBlockResList);
		blocks.AddRange (pool.levelBlockResRoadsList);
		while (!level.gameOver) {
			Host.step (step);
			contacts (pool, hero, rider, ender, pickups, blocks);
		}
		Host.run (3f, step);

		GameMaster gameMaster = master.GetComponent<GameMaster> ();
		System.Console.WriteLine ("score: " + level.score);
		System.Console.WriteLine ("bucks: " + level.bucks);
		System.Console.WriteLine ("deliveries: " + level.pizzasDelivered);
		System.Console.WriteLine ("missed deliveries: " + (level.passScore - level.pizzasDelivered));
		System.Console.WriteLine ("unlocked level: " + gameMaster.unlockedLevel);
		System.Console.WriteLine ("saved progress: " + PlayerPrefs.GetString ("progress"));
		level.goToMainMenu ();
		Host.step (step);
		System.Console.WriteLine ("ended in scene " + Application.loadedLevel);
	}

	static GameObject target;
	static float throwTime;

	/// <summary>What the physics engine would report this frame.</summary>
	static void contacts (ObjectPool pool, Transform hero, GameObject rider, GameObject ender, List<GameObject> pickups, List<GameObject> blocks) {
		foreach (GameObject pickup in pickups) {
			if (pickup.activeInHierarchy && System.Math.Abs (pickup.transform.position.z - hero.position.z) < 1f) {
				rider.SendMessage ("OnCollisionEnter", new Collision (pickup));
			}
		}

		foreach (GameObject block in blocks) {
			if (block.activeInHierarchy && block.transform.position.z < ender.transform.position.z) {
				ender.SendMessage ("OnTriggerEnter", block.GetComponent<Collider> ());
			}
		}

		// A box thrown at a customer's target ahead reaches it half a second later.
		GameObject box = GameObject.Find ("PizzaBox(Clone)");
		if (box != null && target != null && Time.time - throwTime >= 0.5f) {
			box.SendMessage ("OnTriggerEnter", target.GetComponent<Collider> ());
			target = null;
		}
		if (box == null) {
			foreach (GameObject block in pool.levelBlockResList) {
				Transform spot = block.transform.FindChild ("PizzaTarget");
				float ahead = spot.position.z - hero.position.z;
				if (spot.gameObject.activeInHierarchy && ahead > 3f && ahead < 8f) {
					target = spot.gameObject;
					throwTime = Time.time;
					hero.GetComponent<HeroController> ().throwPizza ();
					break;
				}
			}
		}
	}
}
