/*
 * Covers the spawners and the pooled traffic, cows and walkers they drive. spawner loads scene 3,
 * sets the level and places a spawner at the given x and z 40. Tests then read which pooled
 * objects are active and where they are. Timing is driven with Host.run: spawns follow minST and
 * maxST, pooled objects hide after set times, and game over freezes movement. The cow, walker and
 * customer parts are built alone with Scenes.add and their animation child added by kid.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests : GameTest {
	/// <summary>
	/// Keeps only the pooled objects active in the hierarchy, which are the ones currently in use.
	/// </summary>
	static List<GameObject> on (List<GameObject> l) { return l.Where (o => o.activeInHierarchy).ToList (); }
	static ObjectPool pool { get { return find<ObjectPool> ("GameMaster"); } }
	static GameObject kid<T> (GameObject p) where T : Component, new() { return Scenes.add<T> ("m", p).gameObject; }

	static T spawner<T> (int lvl, float x = 0) where T : Component, new() {
		load (3);
		master.currentLevel = lvl;
		GameObject g = Scenes.make ("S");
		g.AddComponent<AudioSource> ();
		// z 40 is the starting depth that the later position asserts measure from.
		g.transform.position = new Vector3 (x, 0, 40);
		return g.AddComponent<T> ();
	}

	/// Side traffic: the pair at once, timed cars moving at carSpeed, all halted at game over and hidden after 20 s.
	[Fact]
	public void sideSpawnerRunsTraffic () {
		CarSpawner s = spawner<CarSpawner> (2);
		s.mainlevelsideright = true;
		// Min and max spawn time both at 1 s makes the timed spawn land just before the 1.1 s run.
		s.minST = s.maxST = 1;
		s.carSpeed = 3;
		Host.step ();
		List<GameObject> cars = on (pool.carsList);
		Assert.Equal (2, cars.Count);
		// The first pair appears at once, offset to the side at different distances.
		Assert.InRange (cars[0].transform.position.x, -15, -11);
		Assert.InRange (cars[1].transform.position.x, -30, -26);
		Host.run (1.1f);
		Assert.Equal (3, on (pool.carsList).Count);
		float z = cars[0].transform.position.z;
		// Moving at carSpeed 3 for about 1.1 s takes the car from z 40 to about 43.3.
		Assert.InRange (z, 43, 44);
		level.endGame ();
		Host.run (2);
		// After endGame the car's z no longer changes, and it stays active for now.
		Assert.Equal (z, cars[0].transform.position.z);
		Assert.Equal (3, on (pool.carsList).Count);
		// About 21 s after game over, every car has been returned to the pool.
		Host.run (19);
		Assert.Empty (on (pool.carsList));
	}

	/// Level 1 has no side traffic; a side spawner never places the rigid car.
	[Theory]
	[InlineData (1, true, false, 0, 0)]
	[InlineData (1, true, true, 0, 1)]
	[InlineData (2, true, true, 3, 0)]
	[InlineData (2, false, true, 0, 1)]
	public void spawnerByLevelAndSide (int lvl, bool side, bool against, int cars, int rigid) {
		CarSpawner s = spawner<CarSpawner> (lvl);
		s.mainlevelsideleft = side;
		s.mainlevelagainst = against;
		s.minST = s.maxST = 1;
		Host.run (1.1f);
		// Level 1 places no side cars. A left-side spawner on level 2 places two cars at once plus
		// one timed car, and never a rigid car. A spawner that is not on the side but runs against
		// traffic places one rigid car.
		Assert.Equal (cars, on (pool.carsList).Count);
		Assert.Equal (rigid, on (pool.rigidCarsList).Count);
	}

	[Fact]
	public void parkedSpawnerPlacesACar () {
		CarSpawnerParked s = Scenes.add<CarSpawnerParked> ("P");
		s.cars = new[] {Host.prefab ("Parked")};
		s.transform.position = new Vector3 (3, 0, 7);
		Host.step ();
		Assert.Equal (new Vector3 (3, 0, 7), GameObject.Find ("Parked(Clone)").transform.position);
	}

	/// Timed cow runs and hides past x 28; moo and spawn; at game over cows freeze, idle, never expire.
	[Fact]
	public void cowSpawnerRunsCows () {
		// The spawner sits at x 27 facing +x, so a cow moving at speed 2 crosses x 28 within the
		// next half second and hides.
		CowRunningSpawner s = spawner<CowRunningSpawner> (1, 27);
		s.transform.rotation = Quaternion.LookRotation (Vector3.right);
		s.mooSounds = new[] {new AudioClip ("moo")};
		s.minST = s.maxST = 1;
		s.cowSpeed = 2;
		Host.run (1.1f);
		GameObject cow = on (pool.cowsRunningList).Single ();
		Assert.Equal ("running", cow.GetComponent<CowRunning> ().cowGObj.GetComponent<Animation> ().playing);
		Host.run (0.5f);
		Assert.False (cow.activeSelf);
		s.spawnACow ();
		Assert.Equal ("moo", s.GetComponent<AudioSource> ().played.Single ().name);
		cow = on (pool.cowsRunningList).Single ();
		// After endGame, the cow holds its x and plays idle, and it is still active 25 s later.
		level.endGame ();
		Host.step ();
		float x = cow.transform.position.x;
		Host.run (25);
		Assert.Equal (x, cow.transform.position.x);
		Assert.Equal ("idle", cow.GetComponent<CowRunning> ().cowGObj.GetComponent<Animation> ().playing);
		Assert.Single (on (pool.cowsRunningList));
		// spawnInitialCars adds two more cows to the one still out, making three.
		s.spawnInitialCars ();
		Assert.Equal (3, on (pool.cowsRunningList).Count);
	}

	[Fact]
	public void standingCowSkinnedThenExpires () {
		Scenes.make ("ControlsCanvas");
		CowStanding c = Scenes.add<CowStanding> ("C");
		c.cowGObj = kid<Animation> (c.gameObject);
		c.cowModel = kid<SkinnedMeshRenderer> (c.gameObject);
		c.textures = new[] {new Texture2D (1, 1)};
		Host.step ();
		Assert.Same (c.textures[0], c.cowModel.GetComponent<SkinnedMeshRenderer> ().material.mainTexture);
		// The standing cow stays active through 19.9 s and is hidden by 20.1 s.
		Host.run (19.9f);
		Assert.True (c.gameObject.activeSelf);
		Host.run (0.2f);
		Assert.False (c.gameObject.activeSelf);
	}

	[Fact]
	public void cowJumpsOnTrigger () {
		CowAnimation c = Scenes.add<CowAnimation> ("C");
		Animator a = kid<Animator> (c.gameObject).GetComponent<Animator> ();
		Host.step ();
		c.SendMessage ("OnTriggerEnter", Scenes.add<Collider> ("X"));
		Assert.True (a.GetBool ("jumping"));
		// setJumpingFalse clears the flag the trigger set.
		c.setJumpingFalse ();
		Assert.False (a.GetBool ("jumping"));
	}

	/// A pooled walker appears at the spawner within 1 s, walks forward, hides after 15 s.
	[Fact]
	public void characterSpawnsWalker () {
		spawner<SpawnCharacter> (1, 2);
		Host.run (1.1f);
		GameObject w = on (pool.wCharsList).Single ();
		Assert.Equal (2, w.transform.position.x);
		// The walker keeps the spawner's x and moves forward a little past z 40 within the first
		// second.
		Assert.InRange (w.transform.position.z, 40.01f, 41.2f);
		Assert.Equal ("walking", w.GetComponent<OldLadyWalking> ().oldLadyGO.GetComponent<Animation> ().playing);
		Host.run (15);
		Assert.Empty (on (pool.wCharsList));
	}

	[Theory]
	[InlineData (1, "waving", true)]
	[InlineData (2, "idle", false)]
	[InlineData (3, "walking", true)]
	[InlineData (4, "dancing", false)]
	[InlineData (7, "waving", true)]
	public void customerClipSkinAndExpiry (int n, string clip, bool auto) {
		OldLadyPizzaTarget t = Scenes.add<OldLadyPizzaTarget> ("T");
		t.oldLadyGO = kid<Animation> (t.gameObject);
		t.meshObj = kid<SkinnedMeshRenderer> (t.gameObject);
		t.textures = new[] {new Texture2D (1, 1)};
		t.defaultAnimation = n;
		t.autoDisable = auto;
		Host.step ();
		Assert.Equal (clip, t.oldLadyGO.GetComponent<Animation> ().playing);
		Assert.Same (t.textures[0], t.meshObj.GetComponent<SkinnedMeshRenderer> ().material.mainTexture);
		Host.run (15.1f);
		// Only targets with autoDisable set are destroyed by 15.1 s; Unity's == then reports them
		// as null.
		Assert.Equal (auto, t == null);
	}
}
