/*
 * Drives the chasing car and dog, the dropped pickup, a reused road block and an intersection,
 * sending collision and trigger messages by hand and advancing time with Host.step and Host.run.
 * The helpers hero and pickup both call load (3), so a test uses only one of them, and before it
 * adds its own objects. hero adds a Collider to GameHero so that it can be passed as the other
 * collider. Each test builds its objects, runs a short span, then checks positions, flags and
 * played sounds.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class ChasePickupTests : GameTest {
	static float gap (GameObject a, Collider b) => (a.transform.position - b.transform.position).magnitude;
	/// <summary>
	/// A tagged obstacle with no collider of its own; callers add one when it must be passed to a
	/// trigger.
	/// </summary>
	static GameObject cow () => make ("Cow", null, "obstacle");

	static Collider hero () {
		load (3);
		return find<Transform> ("GameHero").gameObject.AddComponent<Collider> ();
	}

	static Pickup pickup () {
		load (3);
		// Takes the first pooled pickup, puts it at x 50 and activates it, then runs one frame
		// before the test reads it.
		GameObject go = find<ObjectPool> ("GameMaster").pickupList[0];
		go.transform.position = Vector3.right * 50;
		go.SetActive (true);
		Host.step ();
		return go.GetComponent<Pickup> ();
	}

	/// Chases once the hero leaves; puffs while puffs last.
	[Fact]
	public void policeChasesClearsAndStops () {
		var h = hero ();
		var car = make ("Police");
		car.AddComponent<AudioSource> ().enabled = false;
		var p = car.AddComponent<PoliceCar> ();
		make ("PoofParent", car);
		p.sirenLight = make ("Siren", car, "Untagged", false);
		p.puffEffect = Host.prefab ("Puff");
		p.puffAmount = 2;
		car.transform.position = new Vector3 (3, 0.24f, -20);
		Host.run (0.5f);
		Assert.False (p.following);
		// Leaving the trigger starts the chase; half a second before this, following was still
		// false.
		car.SendMessage ("OnTriggerExit", h);
		Host.run (1f);
		// One second into the chase the siren and its sound are on and the car is within 12 of the
		// hero, while its height stays at the 0.24 it was placed at.
		Assert.True (p.sirenLight.activeSelf && car.GetComponent<AudioSource> ().enabled && gap (car, h) < 12);
		Assert.Equal (0.24f, car.transform.position.y, 3);
		GameObject van = make ("Van");
		GameObject a = cow ();
		GameObject b = cow ();
		int n = 0;
		// Two cows and a van's tagged child body. Each hit switches off the struck object, which
		// for the body is its van. The count of active puffs goes 1, 2, 2 because puffAmount is 2.
		foreach (var o in new[] {a, make ("body", van, "obstaclecar"), b}) {
			car.SendMessage ("OnCollisionEnter", new Collision (o));
			Assert.Equal (System.Math.Min (++n, 2), p.poofObjList.FindAll (x => x.activeSelf).Count);
		}
		Assert.False (a.activeSelf || van.activeSelf || b.activeSelf);
		// Once the level is over, following stops within a frame and the car does not move in the
		// next half second.
		level.gameOver = true;
		Host.step ();
		var at = car.transform.position;
		Host.run (0.5f);
		Assert.False (p.following);
		Assert.Equal (at, car.transform.position);
	}

	[Theory]
	[InlineData ("OnTriggerExit", 0)]
	[InlineData ("OnCollisionEnter", 1)]
	[InlineData ("OnTriggerEnter", 2)]
	[InlineData (null, 0)]
	public void rottweilerChasesUntilStopped (string stop, int with) {
		var h = hero ();
		var dog = make ("Dog");
		var au = dog.AddComponent<AudioSource> ();
		var r = dog.AddComponent<Rottweiler> ();
		r.dogGO = make ("model", dog);
		var an = r.dogGO.AddComponent<Animation> ();
		r.particleGO = make ("dust", dog);
		var ps = r.particleGO.AddComponent<ParticleSystem> ();
		r.dogModel = make ("mesh", dog);
		r.dogModel.AddComponent<SkinnedMeshRenderer> ();
		r.textures = new[] {new Texture2D (1, 1)};
		r.barkSound = new AudioClip ("bark");
		dog.transform.position = Vector3.forward * -10;
		Host.step ();
		dog.transform.rotation = Quaternion.identity;
		// The rotation is set back to identity after the first frame, before the hero enters the
		// trigger.
		dog.SendMessage ("OnTriggerEnter", h);
		Host.run (1f);
		Assert.True (r.chasing && ps.enableEmission && gap (dog, h) < 9.1f);
		Assert.Equal ("run", an.playing);
		Assert.Equal (r.barkSound, au.played[0]);
		// With null the chase runs out on its own within 2.1 more seconds. Otherwise the message
		// gets the argument picked by with: 0 is the hero's collider, 1 a collision with the hero,
		// 2 a new collider on a cow. Every case must end with no chase, no dust and the idle clip.
		if (stop == null) {
			Host.run (2.1f);
		} else {
			dog.SendMessage (stop, new object[] {h, new Collision (h.gameObject), cow ().AddComponent<Collider> ()}[with]);
			Host.step ();
		}
		Assert.False (r.chasing || ps.enableEmission);
		Assert.Equal ("idle", an.playing);
	}

	[Fact]
	public void pickupLandsAndShiftsOffObstacle () {
		var p = pickup ();
		// The first frame set the pickup down at height 0.64.
		Assert.Equal (0.64f, p.transform.position.y, 3);
		// Both ground hits show the smoke puff again, but the land sound plays only once and the
		// body ends up asleep.
		for (int i = 0; i < 2; i++) {
			p.smokePuff.SetActive (false);
			p.SendMessage ("OnCollisionEnter", new Collision (make ("Road", null, "ground")));
			Assert.True (p.smokePuff.activeSelf);
		}
		Assert.Single (p.GetComponent<AudioSource> ().played);
		Assert.True (p.GetComponent<Rigidbody> ().IsSleeping ());
		// A cow collider put on the pickup's spot makes the pickup shift to z -2 within 0.1 s.
		cow ().AddComponent<Collider> ().transform.position = Vector3.right * 50;
		Host.run (0.1f);
		Assert.Equal (-2f, p.transform.position.z);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void pickupHides (bool over) {
		var p = pickup ();
		// Still there after 9.5 s. With game over it is gone within 0.02 s, otherwise within 0.6 s
		// more, so it lasts between 9.5 and 10.1 s.
		Host.run (9.5f);
		Assert.True (p.gameObject.activeSelf);
		level.gameOver = over;
		Host.run (over ? 0.02f : 0.6f);
		Assert.False (p.gameObject.activeSelf);
	}

	[Fact]
	public void reusedBlockRearranges () {
		GameObject block = make ("Block");
		GameObject piece = make ("Piece");
		GameObject ramp = make ("Ramp");
		GameObject bat = make ("Bat", null, "", false);
		GameObject crate = make ("Crate");
		Transform[] pts = {make ("P").transform, make ("P").transform};
		pts[1].position = Vector3.right * 3;
		pts[0].position = -pts[1].position;
		piece.transform.position = new Vector3 (0, 1, 2);
		crate.transform.position = Vector3.up;
		var mb = block.AddComponent<MoveBridge> ();
		mb.spawnPoints = pts;
		mb.bridgePieces = new[] {piece};
		var mr = block.AddComponent<MoveRamp> ();
		mr.ramp = ramp;
		mr.rampTransforms = pts;
		block.AddComponent<SpawnPickupAtPoint> ().batteryObj = bat;
		block.AddComponent<ResetTransforms> ().gameObjs = new[] {crate.transform};
		Host.step ();
		for (int i = 0; i < 2; i++) {
			Assert.True (bat.activeSelf);
			// The spawn points sit at x -3 and 3. The piece keeps y 1 and z 2 and takes only a
			// point's x, so (0,1,2) becomes (-3,1,2) or (3,1,2).
			Assert.Contains (piece.transform.position, new[] {new Vector3 (-3, 1, 2), new Vector3 (3, 1, 2)});
			Assert.Contains (ramp.transform.position, new[] {pts[0].position, pts[1].position});
			bat.SetActive (false);
			// Disabling the block puts the crate back at the (0,1,0) it had when the block
			// started. Enabling it again rearranges the block for the second pass.
			crate.transform.position = Vector3.zero;
			block.SetActive (false);
			Assert.Equal (Vector3.up, crate.transform.position);
			block.SetActive (true);
		}
	}

	[Fact]
	public void intersectionBlockedByCar () {
		var x = add<Intersection> ("Crossing");
		var car = add<Collider> ("body", make ("Car"), "obstaclecar");
		Host.step ();
		Assert.True (after (x, "OnTriggerEnter", add<Collider> ("Hero", null, "Player")));
		// The car's body entering blocks the crossing; the hero entering does not.
		Assert.False (after (x, "OnTriggerEnter", car));
		// After a second enter, a single exit clears the crossing, so enters are not counted
		// against exits. Destroying the car with no exit also clears it within 0.04 s.
		x.SendMessage ("OnTriggerEnter", car);
		Assert.True (after (x, "OnTriggerExit", car));
		Assert.False (after (x, "OnTriggerEnter", car));
		Object.Destroy (car.transform.parent.gameObject);
		Host.run (0.04f);
		Assert.True (x.clear);
	}

	/// <summary>
	/// Sends one message, runs one frame and returns whether the crossing is clear.
	/// </summary>
	static bool after (Intersection x, string m, Collider c) {
		x.SendMessage (m, c);
		Host.step ();
		return x.clear;
	}
}
