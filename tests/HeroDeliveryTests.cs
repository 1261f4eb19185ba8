/*
 * Plays level 1 of scene 3, or only its level select, and checks the hero's throws, deliveries,
 * crashes, pickups and riding. play keeps the HeroController, and toss returns the thrown box
 * found by its clone name, or null when no throw happened. deliver adds a 1.55 s wait before it
 * sends the box into a target. thing builds a tagged body with a collider and a rigidbody, which
 * hit hands to PlayerCollider as a collision and touch as a trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class HeroDeliveryTests : GameTest {
	HeroController hero;

	/// <summary>
	/// With start false, scene 3 is loaded and no level is chosen, so the level never starts.
	/// </summary>
	void play (bool start = true) {
		if (start) {
			chooseLevel (1);
		} else {
			load (3);
		}
		hero = find<HeroController> ("GameHero");
	}

	/// <summary>
	/// Returns the first residential block's PizzaTarget that is active in the hierarchy, or null
	/// when none is.
	/// </summary>
	static GameObject target () {
		foreach (GameObject b in master.GetComponent<ObjectPool> ().levelBlockResList) {
			GameObject t = b.transform.FindChild ("PizzaTarget").gameObject;
			if (t.activeInHierarchy) return t;
		}
		return null;
	}

	GameObject toss () {
		hero.throwPizza ();
		Host.step ();
		return GameObject.Find ("PizzaBox(Clone)");
	}

	void deliver (GameObject t) {
		GameObject b = toss ();
		Host.run (1.55f);
		b.SendMessage ("OnTriggerEnter", t.GetComponent<Collider> ());
		Host.step ();
	}

	static GameObject thing (string tag) {
		GameObject g = Scenes.make (tag, null, tag);
		g.AddComponent<Collider> ();
		g.AddComponent<Rigidbody> ();
		return g;
	}

	static GameObject hit (string tag) {
		GameObject g = thing (tag);
		GameObject.Find ("PlayerCollider").SendMessage ("OnCollisionEnter", new Collision (g));
		return g;
	}

	static void touch (string tag) {
		GameObject.Find ("PlayerCollider").SendMessage ("OnTriggerEnter", thing (tag).GetComponent<Collider> ());
	}

	static bool announced { get { return find<Animator> ("Announce").GetBool ("newHighScore"); } }

	[Fact]
	public void deliveryPaysScoresAndAnnouncesHighScore () {
		play ();
		master.upgradePizzaToss = 5;
		GameObject t = target ();
		GameObject lady = t.GetComponent<PizzaTarget> ().owner;
		GameObject box = toss ();
		Vector3 f = box.GetComponent<Rigidbody> ().force;
		// With upgradePizzaToss 5 the box gets this force and plays its throw sound, and the hero
		// has 4 pizzas left.
		Assert.Equal (new[] {-390f, 250f, 225f}, new[] {f.x, f.y, f.z});
		Assert.Equal ("throw", box.GetComponent<AudioSource> ().played[0].name);
		Assert.Equal (4, hero.pizzas);
		Host.run (1.55f);
		box.SendMessage ("OnTriggerEnter", t.GetComponent<Collider> ());
		Host.step ();
		// One delivery pays 1 to 3 bucks and 15 points, and the owner dances. The target is hidden
		// and the box gives way to a Success effect. The score beats the record, so the high-score
		// flag is set and a Trophy appears.
		Assert.InRange (level.bucks, 1, 3);
		Assert.Equal (1, level.pizzasDelivered);
		Assert.Equal (15, level.score);
		Assert.Equal ("15", find<Text> ("ScoreText").text);
		Assert.Equal ("dancing", lady.GetComponent<OldLadyPizzaTarget> ().oldLadyGO.GetComponent<Animation> ().playing);
		Assert.False (t.activeSelf);
		Assert.True (box == null && GameObject.Find ("Success(Clone)") != null);
		Assert.True (announced && GameObject.Find ("Trophy(Clone)") != null);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (1000)]
	public void highScoreEffectOnlyOncePerLevelAndAboveRecord (int record) {
		play ();
		master.highScore = record;
		GameObject t = target ();
		deliver (t);
		// The first delivery beats a record of 0 but not one of 1000. Once stopHighScore clears
		// the flag, a second delivery to the re-enabled target does not set it again.
		Assert.Equal (record == 0, announced);
		find<Announce> ("Announce").stopHighScore ();
		t.SetActive (true);
		deliver (t);
		Assert.Equal (2, level.pizzasDelivered);
		Assert.False (announced);
	}

	[Theory]
	[InlineData ("ground", true)]
	[InlineData ("obstacle", false)]
	public void boxSplatsOnGround (string tag, bool splat) {
		play ();
		GameObject box = toss ();
		// Ground destroys the box and leaves a Splat; an obstacle leaves the box whole.
		box.SendMessage ("OnCollisionEnter", new Collision (thing (tag)));
		Host.step ();
		Assert.Equal (splat, box == null);
		Assert.Equal (splat, GameObject.Find ("Splat(Clone)") != null);
	}

	[Theory]
	[InlineData (0)]
	[InlineData (1)]
	[InlineData (2)]
	public void noThrowWithoutPizzasAfterGameOverOrBeforeStart (int c) {
		// c 0 means no pizzas are left, c 1 that the level has already ended, and c 2 that it
		// never started. In each case toss returns null.
		play (c != 2);
		if (c == 0) hero.pizzas = 0;
		if (c == 1) level.endGame ();
		Assert.Null (toss ());
	}

	[Theory]
	[InlineData ("obstacle", 1)]
	[InlineData ("obstaclecar", 1)]
	[InlineData ("obstaclebuilding", 1)]
	[InlineData ("bustedBox", 3)]
	public void contactEndsLevel (string tag, int type) {
		play ();
		// Obstacle tags arrive as collisions and end the level with finish 1, a Wreck and no
		// PlayerCollider. bustedBox arrives as a trigger, ends it with finish 3 and keeps
		// PlayerCollider.
		if (type == 1) hit (tag); else touch (tag);
		Host.step ();
		Assert.True (level.gameOver);
		Assert.Equal ("FINISH_" + type, find<LocalizedText> ("FinishText").keyValue);
		Assert.Equal (type == 1, GameObject.Find ("Wreck(Clone)") != null);
		Assert.Equal (type == 3, GameObject.Find ("PlayerCollider") != null);
	}

	[Theory]
	[InlineData ("pizzaPickup", "PizzaGui", 5, 0, 0)]
	[InlineData ("batteryPickup", "BatteryGui", 0, 45, 0)]
	[InlineData ("CoinPickup", "CoinGui", 0, 0, 1)]
	public void pickups (string tag, string gui, int pizzas, int battery, int bucks) {
		play ();
		hero.pizzas = 0;
		hero.battery = 0;
		// The picked-up object is switched off. Counts start at 0, so a pizza gives 5, a battery
		// 45 and a coin 1 buck, which the bucks text then shows. The GUI's pickup flag stays set
		// until stopPickupAnimation clears it.
		Assert.False (hit (tag).activeSelf);
		Assert.Equal (new[] {pizzas, battery, bucks}, new[] {hero.pizzas, (int)hero.battery, level.bucks});
		Assert.Equal (bucks + "", find<Text> ("BucksText").text);
		Assert.True (find<Animator> (gui).GetBool ("pickup"));
		find<GuiAnimation> (gui).stopPickupAnimation ();
		Assert.False (find<Animator> (gui).GetBool ("pickup"));
	}

	[Fact]
	public void ridingSteersAndDrainsBatteryUntilFlat () {
		play ();
		CrossPlatformInputManager.SetAxis ("Horizontal", 1);
		Vector3 p = hero.transform.position;
		float b = hero.battery;
		Host.run (1f);
		// A full right stick for one second moves the hero 6 sideways and 8 forward and drains 1
		// battery. At battery 0 the hero no longer moves forward.
		Assert.Equal (p.x + 6, hero.transform.position.x, 2);
		Assert.Equal (p.z + 8, hero.transform.position.z, 2);
		Assert.Equal (b - 1, hero.battery, 2);
		hero.battery = 0;
		p = hero.transform.position;
		Host.run (1f);
		Assert.Equal (p.z, hero.transform.position.z);
	}

	[Fact]
	public void boostPadSpeedsUpAndPackIsPushed () {
		play ();
		float z = hero.transform.position.z;
		touch ("boostpad");
		Host.run (1f);
		// After the boost pad, one second covers 16 forward. The pack then gets a forward push of
		// 200 times its z minus the hero's z.
		Assert.Equal (z + 16, hero.transform.position.z, 2);
		GameObject pack = hit ("pack");
		Assert.Equal ((pack.transform.position.z - z - 16) * 200, pack.GetComponent<Rigidbody> ().force.z, 1);
	}
}
