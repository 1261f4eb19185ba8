using System.Linq;
using UnityEngine;
using Xunit;

public class LightsSmallTests : GameTest {

	static void near (Vector3 e, Vector3 a) {
		Assert.True ((e - a).magnitude < 1e-3f, e + " " + a);
	}

	static T mk<T> () where T : Component, new() {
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
		System.Action placeLights = () => {
			headLight = mk<HeadLight> ();
			lights = mk<LightsOnOff> ();
			headLight.transform.position = new Vector3 (5, 1, -20);
		};
		if (n > 0) {
			Host.scenes[3] = () => {
				Scenes.mainLevel ();
				placeLights ();
				headLight.hero = level.hero;
			};
			load (3);
			level.startLevel (n);
		} else {
			new GameObject ("ControlsCanvas");
			placeLights ();
		}
		Host.step ();
		Assert.Equal (new[] {on, on}, new[] {headLight.gameObject.activeSelf, lights.gameObject.activeSelf});
		if (on) {
			Vector3 hero = level.hero.position;
			near (new Vector3 (hero.x, 1, hero.z + 2.5f + hero.y), headLight.transform.position);
		}
	}

	[Fact]
	public void cameraFollowOnlyTurns () {
		var c = mk<CameraFollow> ();
		Host.step ();
		c.target = new GameObject ("T").transform;
		c.target.position = new Vector3 (3, 4, 0);
		Host.step ();
		near (new Vector3 (.6f, .8f, 0), c.transform.forward);
		near (Vector3.zero, c.transform.position);
	}

	[Fact]
	public void introTourCyclesTargets () {
		load (3);
		var c = find<SmoothFollow2> ("IntroCamera");
		var t = c.GetComponent<IntroCamera> ().targets;
		t[0].position = new Vector3 (40, 0, 0);
		var p = c.transform.position;
		Host.step ();
		near (p + (new Vector3 (40, 5, -10) - p) * .04f, c.transform.position);
		near ((t[0].position - c.transform.position).normalized, c.transform.forward);
		for (int k = 0; k < 4; k++) {
			Host.run (k == 0 ? 1.5f : 3);
			Assert.Same (t[k % 3], c.curTarget);
		}
	}

	[Fact]
	public void menuCamerasCutInTurn () {
		var c = new Camera[7];
		for (int i = 0; i < 7; i++) (c[i] = mk<Camera> ()).enabled = i == 0;
		mk<MainMenuCameraSwitcher> ().cameras = c;
		Host.run (5.9f);
		for (int i = 0; i < 8; i++) {
			Assert.Same (c[System.Math.Min (i, 6)], Assert.Single (c, x => x.enabled));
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
	public void animationEventsClearOneFlag (string evt, string flag) {
		var a = mk<Animator> ();
		var g = a.gameObject;
		g.AddComponent<Announce> ();
		g.AddComponent<GuiAnimation> ();
		g.AddComponent<TextValue> ();
		g.AddComponent<PmBg> ();
		string[] all = {"newHighScore", "pickup", "finishTally", "open", "close"};
		foreach (string s in all) a.SetBool (s, true);
		Host.step ();
		a.SendMessage (evt);
		Assert.Equal (all.Select (s => s != flag), all.Select (a.GetBool));
		Assert.Equal (flag == "" ? 0 : 1, Time.timeScale);
	}

	[Fact]
	public void guiElementShowsMenu () {
		var e = mk<AudioSource> ().gameObject.AddComponent<GuiElement> ();
		e.panelMain = new GameObject ("P");
		e.panelMain.SetActive (false);
		e.swishSound = new AudioClip ("s");
		e.goodSound = new AudioClip ("g");
		Host.step ();
		e.playSwishSound ();
		e.showMainMenu ();
		Assert.True (e.panelMain.activeSelf);
		Assert.Equal (new[] {e.swishSound, e.goodSound}, e.GetComponent<AudioSource> ().played);
	}

	[Fact]
	public void figuresPlayTheirClips () {
		Animation z = mk<Animation> (), t = mk<Animation> ();
		z.gameObject.AddComponent<ZachStanding> ();
		t.gameObject.AddComponent<TitleHero> ();
		var seen = Enumerable.Range (0, 10).Select (i => {
			Host.run (2);
			return t.playing;
		}).ToList ();
		Assert.Equal ("hold_pizza", z.playing);
		Assert.Equal (new[] {"turnleft", "turnright"}, seen.Distinct ().OrderBy (x => x));
		AnimationState d = t["idle"], l = t["turnleft"], r = t["turnright"];
		Assert.Equal (new[] {1, .1f, 2, 1, 2, 1}, new[] {d.layer, d.weight, l.layer, l.weight, r.layer, r.weight});
	}

	[Fact]
	public void animatorScattersThenSettles () {
		var a = mk<Animator> ();
		a.gameObject.AddComponent<RandomStartFrame> ();
		for (int k = 0; k < 2; k++) {
			Host.step ();
			float s = a.speed;
			Assert.True (s % 1 == 0 && s < 2000);
			Host.run (.4f);
			Assert.Equal (s, a.speed);
			Host.run (.2f);
			Assert.InRange (a.speed, 1, 1.5f);
			a.gameObject.SetActive (false);
			a.gameObject.SetActive (true);
		}
	}

	[Fact]
	public void physicsStepsTurnAndPush () {
		var r = mk<RotatorY> ();
		r.speed = 90;
		r.direction = -1;
		var b = mk<Rigidbody> ();
		b.gameObject.AddComponent<CrashForce> ();
		b.transform.rotation = Quaternion.Euler (new Vector3 (0, 90, 0));
		Host.run (1);
		near (new Vector3 (-1, 0, 0), r.transform.forward);
		float n = b.force.y / 700;
		Assert.InRange (n, 25, 26);
		near (new Vector3 (0, 700, 300), b.force / n);
		near (new Vector3 (0, 0, 1000), b.torque / n);
	}

	[Theory]
	[InlineData ("heroRagDoll")]
	[InlineData ("ground")]
	public void contactsSleepBodies (string tag) {
		var s = mk<HighScore> ();
		var hb = s.gameObject.AddComponent<Rigidbody> ();
		var o = mk<Rigidbody> ();
		var c = new Collision (o.gameObject);
		var au = s.gameObject.AddComponent<AudioSource> ();
		s.landSound = new AudioClip ("u");
		(s.smokePuff = new GameObject ("P")).SetActive (false);
		s.transform.position = new Vector3 (1, -3, 2);
		o.tag = tag;
		Host.step ();
		near (new Vector3 (1, .64f, 2), s.transform.position);
		s.SendMessage ("OnCollisionEnter", c);
		mk<MakeSleep> ().SendMessage ("OnCollisionEnter", c);
		bool g = tag == "ground";
		Assert.Equal (new object[] {g, g, g ? 1 : 0, !g}, new object[] {s.smokePuff.activeSelf, hb.IsSleeping (), au.played.Count, o.IsSleeping ()});
	}
}
