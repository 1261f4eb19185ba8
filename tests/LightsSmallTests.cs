/*
 * Checks small behaviours, mostly on bare objects: night lights, camera following, the intro tour,
 * menu camera cuts, animation events, GUI sounds, figure clips, random animator speeds, physics
 * pushes and landing contacts. make<T> creates a GameObject named after the type and adds that
 * component, and near accepts vectors within 0.001 of each other. Most tests build their objects,
 * run one frame, then advance time and read the state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LightsSmallTests : GameTest {

	static void near (Vector3 expected, Vector3 actual) {
		Assert.True ((expected - actual).magnitude < 1e-3f, expected + " " + actual);
	}

	static T make<T> () where T : Component, new() {
		return new GameObject (typeof (T).Name).AddComponent<T> ();
	}

	/// <summary>Lights of scene 3 on only at night (levels 17-24 of an area), as chosen on the level select; n 0: bare ControlsCanvas.</summary>
	[Theory]
	[InlineData (16, false)]
	[InlineData (17, true)]
	[InlineData (0, false)]
	public void lightsOnlyAtNight (int n, bool on) {
		HeadLight headLight = null;
		LightsOnOff lights = null;
		// For n > 0 the lights are created inside the scene 3 builder so that they exist when the
		// chosen level starts; for n 0 they sit next to a ControlsCanvas that has no components.
		System.Action placeLights = () => {
			headLight = make<HeadLight> ();
			lights = make<LightsOnOff> ();
			headLight.transform.position = new Vector3 (5, 1, -20);
		};
		if (n > 0) {
			Host.scenes[3] = () => {
				Scenes.mainLevel ();
				placeLights ();
				headLight.hero = level.hero;
			};
			chooseLevel (n);
		} else {
			new GameObject ("ControlsCanvas");
			placeLights ();
			Host.step ();
		}
		// Both lights are on or both off: level 16 is off, level 17 is on, and the bare canvas
		// leaves them off.
		Assert.Equal (new[] {on, on}, new[] {headLight.gameObject.activeSelf, lights.gameObject.activeSelf});
		if (on) {
			Vector3 hero = level.hero.position;
			// A lit head light sits at the hero's x, at height 1, and ahead of the hero in z by
			// 2.5 plus the hero's y.
			near (new Vector3 (hero.x, 1, hero.z + 2.5f + hero.y), headLight.transform.position);
		}
	}

	[Fact]
	public void cameraFollowOnlyTurns () {
		CameraFollow camera = make<CameraFollow> ();
		Host.step ();
		camera.target = new GameObject ("Target").transform;
		camera.target.position = new Vector3 (3, 4, 0);
		Host.step ();
		// Seen from the origin, a target at (3,4,0) gives forward (0.6,0.8,0); the camera turns
		// but stays at the origin.
		near (new Vector3 (.6f, .8f, 0), camera.transform.forward);
		near (Vector3.zero, camera.transform.position);
	}

	[Fact]
	public void introTourCyclesTargets () {
		load (3);
		SmoothFollow2 camera = find<SmoothFollow2> ("IntroCamera");
		Transform[] targets = camera.GetComponent<IntroCamera> ().targets;
		targets[0].position = new Vector3 (40, 0, 0);
		Vector3 start = camera.transform.position;
		Host.step ();
		// In the first frame the camera moves 4% of the way toward the target plus (0,5,-10),
		// which here is (40,5,-10), and it faces the target.
		near (start + (new Vector3 (40, 5, -10) - start) * .04f, camera.transform.position);
		near ((targets[0].position - camera.transform.position).normalized, camera.transform.forward);
		// The target changes after 1.5 s and then every 3 s, cycling through the three and back to
		// the first.
		for (int stop = 0; stop < 4; stop++) {
			Host.run (stop == 0 ? 1.5f : 3);
			Assert.Same (targets[stop % 3], camera.curTarget);
		}
	}

	[Fact]
	public void menuCamerasCutInTurn () {
		Camera[] cameras = new Camera[7];
		for (int i = 0; i < 7; i++) {
			cameras[i] = make<Camera> ();
			cameras[i].enabled = i == 0;
		}
		make<MainMenuCameraSwitcher> ().cameras = cameras;
		// Only camera 0 is on at 5.9 s. At each half second after that the next camera is the only
		// one enabled, and the eighth check still finds camera 6.
		Host.run (5.9f);
		for (int i = 0; i < 8; i++) {
			Assert.Same (cameras[System.Math.Min (i, 6)], Assert.Single (cameras, camera => camera.enabled));
			Host.run (.5f);
		}
	}

	[Theory]
	[InlineData ("stopHighScore", "newHighScore")]
	[InlineData ("stopPickupAnimation", "pickup")]
	[InlineData ("stopBlowAnimation", "finishTally")]
	[InlineData ("stopOpen", "open")]
	[InlineData ("stopClose", "close")]
	[InlineData ("justStopTime", "")]
	public void animationEventsClearOneFlag (string animationEvent, string flag) {
		Animator animator = make<Animator> ();
		GameObject owner = animator.gameObject;
		owner.AddComponent<Announce> ();
		owner.AddComponent<GuiAnimation> ();
		owner.AddComponent<TextValue> ();
		owner.AddComponent<PmBg> ();
		string[] all = {"newHighScore", "pickup", "finishTally", "open", "close"};
		foreach (string name in all) {
			animator.SetBool (name, true);
		}
		Host.step ();
		animator.SendMessage (animationEvent);
		// Each event clears only its own flag; justStopTime clears none and sets the time scale to
		// 0.
		Assert.Equal (all.Select (name => name != flag), all.Select (animator.GetBool));
		Assert.Equal (flag == "" ? 0 : 1, Time.timeScale);
	}

	[Fact]
	public void guiElementShowsMenu () {
		GuiElement element = make<AudioSource> ().gameObject.AddComponent<GuiElement> ();
		element.panelMain = new GameObject ("Panel");
		element.panelMain.SetActive (false);
		element.swishSound = new AudioClip ("swish");
		element.goodSound = new AudioClip ("good");
		Host.step ();
		element.playSwishSound ();
		element.showMainMenu ();
		Assert.True (element.panelMain.activeSelf);
		// playSwishSound and showMainMenu each play one clip, swish and then good, and the menu
		// panel turns on.
		Assert.Equal (new[] {element.swishSound, element.goodSound}, element.GetComponent<AudioSource> ().played);
	}

	[Fact]
	public void figuresPlayTheirClips () {
		Animation standing = make<Animation> ();
		Animation title = make<Animation> ();
		standing.gameObject.AddComponent<ZachStanding> ();
		title.gameObject.AddComponent<TitleHero> ();
		// Ten samples taken two seconds apart show only the two turn clips on the title hero.
		List<string> seen = Enumerable.Range (0, 10).Select (i => {
			Host.run (2);
			return title.playing;
		}).ToList ();
		Assert.Equal ("hold_pizza", standing.playing);
		Assert.Equal (new[] {"turnleft", "turnright"}, seen.Distinct ().OrderBy (clip => clip));
		AnimationState idle = title["idle"];
		AnimationState left = title["turnleft"];
		AnimationState right = title["turnright"];
		// Idle is on layer 1 at weight 0.1, and both turns are on layer 2 at full weight.
		Assert.Equal (new[] {1, .1f, 2, 1, 2, 1}, new[] {idle.layer, idle.weight, left.layer, left.weight, right.layer, right.weight});
	}

	[Fact]
	public void animatorScattersThenSettles () {
		Animator animator = make<Animator> ();
		animator.gameObject.AddComponent<RandomStartFrame> ();
		for (int turn = 0; turn < 2; turn++) {
			Host.step ();
			// On enable the speed is a whole number below 2000 and holds for 0.4 s. By 0.6 s it
			// has settled between 1 and 1.5, and disabling and re-enabling repeats this.
			float speed = animator.speed;
			Assert.True (speed % 1 == 0 && speed < 2000);
			Host.run (.4f);
			Assert.Equal (speed, animator.speed);
			Host.run (.2f);
			Assert.InRange (animator.speed, 1, 1.5f);
			animator.gameObject.SetActive (false);
			animator.gameObject.SetActive (true);
		}
	}

	[Fact]
	public void physicsStepsTurnAndPush () {
		RotatorY rotator = make<RotatorY> ();
		rotator.speed = 90;
		rotator.direction = -1;
		Rigidbody wreck = make<Rigidbody> ();
		wreck.gameObject.AddComponent<CrashForce> ();
		wreck.transform.rotation = Quaternion.Euler (new Vector3 (0, 90, 0));
		Host.run (1);
		// Turning at 90 per second in direction -1 for one second takes forward from +z to -x.
		near (new Vector3 (-1, 0, 0), rotator.transform.forward);
		// The number of pushes is read from the summed force. One second holds 25 or 26 of them,
		// each adding force (0,700,300) and torque (0,0,1000).
		float pushes = wreck.force.y / 700;
		Assert.InRange (pushes, 25, 26);
		near (new Vector3 (0, 700, 300), wreck.force / pushes);
		near (new Vector3 (0, 0, 1000), wreck.torque / pushes);
	}

	[Theory]
	[InlineData ("heroRagDoll")]
	[InlineData ("ground")]
	public void contactsSleepBodies (string tag) {
		HighScore trophy = make<HighScore> ();
		Rigidbody trophyBody = trophy.gameObject.AddComponent<Rigidbody> ();
		Rigidbody other = make<Rigidbody> ();
		Collision contact = new Collision (other.gameObject);
		AudioSource audio = trophy.gameObject.AddComponent<AudioSource> ();
		trophy.landSound = new AudioClip ("land");
		trophy.smokePuff = new GameObject ("Puff");
		trophy.smokePuff.SetActive (false);
		trophy.transform.position = new Vector3 (1, -3, 2);
		other.tag = tag;
		Host.step ();
		// The first frame lifts the trophy from y -3 to 0.64 and keeps its x and z.
		near (new Vector3 (1, .64f, 2), trophy.transform.position);
		trophy.SendMessage ("OnCollisionEnter", contact);
		make<MakeSleep> ().SendMessage ("OnCollisionEnter", contact);
		bool ground = tag == "ground";
		// A ground contact lights the puff, puts the trophy to sleep and plays the land sound
		// once. A heroRagDoll contact does none of these, but then MakeSleep puts the other body
		// to sleep.
		Assert.Equal (new object[] {ground, ground, ground ? 1 : 0, !ground}, new object[] {trophy.smokePuff.activeSelf, trophyBody.IsSleeping (), audio.played.Count, other.IsSleeping ()});
	}
}
