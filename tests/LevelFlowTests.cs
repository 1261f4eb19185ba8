/*
 * Follows a level from the level select in scene 3 to its end. It covers starting a row of the
 * level table, the street built ahead of the hero, the countdown, the outcomes of endGame, retry,
 * the way back through the main menu, and the table checked against the pools. pool and heroZ are
 * read afresh on every use, because starting a level reloads the scene and replaces its objects.
 * waitFor steps one frame at a time until a pooled object turns on.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : GameTest {

	static ObjectPool pool { get { return find<ObjectPool> ("GameMaster"); } }
	static float heroZ { get { return GameObject.Find ("GameHero").transform.position.z; } }

	/// <summary>
	/// Runs at most 600 frames and returns the first active object in the list, or null if none
	/// turns on.
	/// </summary>
	static GameObject waitFor (List<GameObject> list) {
		for (int i = 0; i < 600; i++) {
			Host.step ();
			GameObject on = list.Find (o => o.activeSelf);
			if (on != null) {
				return on;
			}
		}
		return null;
	}

	/// <summary>The level select's choice reloads the scene: row, timer, customers at the delivery houses, drops 22 ahead, no tour.</summary>
	[Fact]
	public void startLevelPlaysItsRow () {
		load (3);
		MainLevelCtl select = level;
		Assert.True (select.levelSelectPanel.activeSelf);
		// Starting level 30 reloads the scene, so level now finds a new MainLevelCtl. Its pass
		// score and its time come from columns 0 and 1 of row 30.
		select.startLevel (30);
		Host.step ();
		Assert.NotSame (select, level);
		int[,] t = level.getLevelArray ();
		Assert.Equal (t[30, 0], level.passScore);
		Assert.Equal ("" + t[30, 1], find<Text> ("TimeText").text);
		Assert.Null (GameObject.Find ("LevelSelect"));
		// The first coin and the first pickup both appear 22 ahead of the hero's z at that frame.
		GameObject coin = waitFor (pool.coinList);
		Assert.Equal (heroZ + 22f, coin.transform.position.z, 2);
		GameObject drop = waitFor (pool.pickupList);
		Assert.Equal (heroZ + 22f, drop.transform.position.z, 2);
		Host.run (2f);
		Assert.Null (find<SmoothFollow2> ("IntroCamera").curTarget);
		Assert.True (int.Parse (find<Text> ("TimeText").text) < t[30, 1]);
		// Level 30 falls in area 2, since (30 - 1) / 24 + 1 = 2. The active city blocks with a
		// target number exactly the pass score, and each target's owner is a customer standing at
		// its block's CustomerSpot z.
		List<GameObject> houses = pool.levelBlockCityList.FindAll (b => b.activeSelf && b.transform.FindChild ("PizzaTarget").gameObject.activeSelf);
		Assert.Equal (t[30, 0], houses.Count);
		foreach (GameObject b in houses) {
			GameObject owner = b.transform.FindChild ("PizzaTarget").GetComponent<PizzaTarget> ().owner;
			Assert.Equal ("Customer(Clone)", owner.name);
			Assert.Equal (b.transform.FindChild ("CustomerSpot").position.z, owner.transform.position.z);
		}
	}

	/// <summary>Pieces 9.6 apart with the finish shop among them; passed blocks off, one point each.</summary>
	[Fact]
	public void streetFollowsTheHero () {
		chooseLevel (1);
		StreeSpawner s = find<StreeSpawner> ("LevelSpawner");
		GameObject ender = GameObject.Find ("LevelBlockEnder");
		GameObject shop = null;
		int sent = 0;
		// For 2000 frames every active piece behind LevelBlockEnder is sent into it and must
		// switch off. The shop is added to the pieces once it exists.
		for (int f = 0; f < 2000; f++) {
			Host.step ();
			List<GameObject> pieces = pool.levelBlockResList.Concat (pool.levelBlockResRoadsList).ToList ();
			if (shop != null) {
				pieces.Add (shop);
			}
			foreach (GameObject b in pieces.Where (b => b.activeSelf && b.transform.position.z < ender.transform.position.z)) {
				ender.SendMessage ("OnTriggerEnter", b.GetComponent<Collider> ());
				Assert.False (b.activeSelf);
				sent++;
			}
			// When the shop first appears, all houses are built and the active pieces, shop
			// included, lie 9.6 apart in z.
			if (shop == null && (shop = GameObject.Find ("PizzaPlace(Clone)")) != null) {
				Assert.True (s.housesBuilt >= s.housesToBuild);
				float[] z = pieces.Append (shop).Where (b => b.activeSelf).Select (b => b.transform.position.z).OrderBy (v => v).ToArray ();
				for (int i = 1; i < z.Length; i++) {
					Assert.Equal (9.6f, z[i] - z[i - 1], 2);
				}
			}
		}
		Assert.NotNull (shop);
		Assert.True (sent > 20);
		// Each piece sent into the ender added one point to the score.
		Assert.Equal (sent, level.score);
	}

	/// <summary>Counts down each second, ticks from 10 down to 0, then ends as time up.</summary>
	[Fact]
	public void timerEndsLevel () {
		chooseLevel (1);
		List<AudioClip> ticks = find<AudioSource> ("Timer").played;
		// At 50.5 s the clock reads 10 and has ticked once. At 59.5 s it is still running, and by
		// 60.5 s it has ended the level at 0 after 11 ticks, one for each of 10 down to 0.
		Host.run (50.5f);
		Assert.Equal ("10", find<Text> ("TimeText").text);
		Assert.Single (ticks);
		Host.run (9f);
		Assert.False (level.gameOver);
		Host.run (1f);
		Assert.True (level.gameOver);
		Assert.Equal ("0", find<Text> ("TimeText").text);
		Assert.Equal (11, ticks.Count (c => c.name == "tick"));
		Assert.Equal ("Time up!", find<Text> ("FinishText").text);
	}

	/// <summary>endGame by finish type (medal: -1 failed, 0 passed, else colour); a second call changes nothing.</summary>
	[Theory]
	[InlineData (1, 2, 0, 0)]
	[InlineData (1, 2, 1, -1)]
	[InlineData (1, 1, 0, -1)]
	[InlineData (1, 3, 0, -1)]
	[InlineData (8, 2, 0, 1)]
	[InlineData (16, 2, 0, 2)]
	[InlineData (24, 2, 0, 3)]
	[InlineData (32, 2, 0, 1)]
	public void endGameOutcome (int n, int type, int missed, int medal) {
		// Scene 4 gets an empty builder so that the medal outcomes have a scene to load.
		Host.scenes[4] = () => { };
		chooseLevel (n);
		MainLevelCtl l = level;
		GameMaster m = master;
		l.score = 7;
		l.bucks = 4;
		// missed counts the pizzas short of the pass score. At level 1, type 2 with none missed
		// passes with medal 0, while finish type 1 or 3, or a single miss, fails. Levels 8, 16 and
		// 24 give medals 1, 2 and 3, and 32 gives 1 again.
		l.pizzasDelivered = l.passScore - missed;
		l.setFinishType (type);
		l.endGame ();
		// The second call must change nothing, so the counts and the unlock are checked as they
		// stand after one call.
		l.endGame ();
		bool pass = medal >= 0;
		Dictionary<string, uint> events = PlayGamesPlatform.Instance.Events.counts;
		// A pass unlocks the next level and records an unlock event; a failure leaves level 1 as
		// the unlocked one.
		Assert.Equal (pass ? n + 1 : 1, m.unlockedLevel);
		Assert.Equal (pass, events.ContainsKey ("EVENT_ID_UNLOCK_LEVEL"));
		Assert.Equal ((uint)l.pizzasDelivered, events["EVENT_ID_DELIVER_PIZZA"]);
		Assert.Equal (System.Math.Max (medal, 0), m.medalColorWon);
		Assert.Equal (4, StoreInventory.GetItemBalance ("currency_bucks"));
		// The saved progress string starts with the unlocked level, the score of 7 and the 4
		// bucks.
		Assert.StartsWith (m.unlockedLevel + ",7,4,", PlayerPrefs.GetString ("progress"));
		Assert.Equal (7, Social.reportedScores["LEADERBOARD_ID_SCORE"]);
		Host.run (3f);
		// Three seconds later a medal moves on to scene 4. Any other result stays in scene 3,
		// showing the bonus prompt after a pass or the game-over panel after a failure, and Tally3
		// shows a miss of 1 in red or 0 in lime.
		Assert.Equal (medal > 0 ? 4 : 3, Application.loadedLevel);
		if (medal <= 0) {
			Assert.Equal (pass, GameObject.Find ("BonusPrompt") != null);
			Assert.Equal (!pass, GameObject.Find ("GameOver") != null);
			Assert.Equal ("FINISH_" + type, find<LocalizedText> ("FinishText").keyValue);
			Assert.Equal (missed > 0 ? "<color=red><b>1</b></color>" : "<color=lime><b>0</b></color>", find<Text> ("Tally3").text);
		}
	}

	/// <summary>The game-over retry reloads scene 3 straight into the same level.</summary>
	[Fact]
	public void retryRestartsLevel () {
		chooseLevel (9);
		level.setFinishType (1);
		level.endGame ();
		level.retryLevel ();
		// Two frames pass before the reloaded level is checked: started, not over, level 9, with
		// its own pass score.
		Host.step ();
		Host.step ();
		Assert.True (level.levelStarted);
		Assert.False (level.gameOver);
		Assert.Equal (9, level.getCurrentLevel ());
		Assert.Equal (level.getLevelArray ()[9, 0], level.passScore);
		Assert.Null (GameObject.Find ("LevelSelect"));
	}

	/// <summary>From the paused level back to the main menu with the clock running; Play leads on through the selection screen to the level select.</summary>
	[Fact]
	public void mainMenuLeadsBackToLevelSelect () {
		chooseLevel (9);
		level.pauseGame ();
		// justStopTime stops time while the game is paused; going to the main menu must set the
		// time scale back to 1.
		level.pausePanel.GetComponent<PmBg> ().justStopTime ();
		level.goToMainMenu ();
		Host.step ();
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1, Time.timeScale);
		find<MainMenuCtl> ("MainMenu").loadSelectionScreen ();
		Host.step ();
		find<SelectionScreen> ("SelectionScreen").loadMainLevel ();
		Host.step ();
		Assert.True (level.levelSelectPanel.activeSelf);
		Assert.False (level.levelStarted);
	}

	/// <summary>Every row 1–73 fits the pools the example builds, in its area.</summary>
	[Fact]
	public void levelTableFitsPools () {
		load (3);
		int[,] t = level.getLevelArray ();
		ObjectPool p = pool;
		int res = p.levelBlockResList.Count;
		int resRoads = p.levelBlockResRoadsList.Count;
		int farmRoads = p.levelBlockFarmRoadsList.Count;
		// The pool limits are indexed by area, with 0 unused. Area 1 uses residential blocks and
		// area 2 city blocks, area 3 the smaller of residential and farm, and area 4 the smaller
		// of residential and city. Roads follow the same scheme.
		int[] blocks = {0, res, p.levelBlockCityList.Count, System.Math.Min (res, p.levelBlockFarmList.Count), System.Math.Min (res, p.levelBlockCityList.Count)};
		int[] roads = {0, resRoads, resRoads, farmRoads, System.Math.Min (resRoads, farmRoads)};
		for (int n = 1; n <= 73; n++) {
			int area = t[n, 3];
			// Each area spans 24 levels and level 73 is area 4; for example, n 50 gives (50 - 1) /
			// 24 + 1 = 3.
			Assert.Equal (n == 73 ? 4 : (n - 1) / 24 + 1, area);
			// Column 0 is at most column 2, column 4 stays below column 5 and column 7 below
			// column 8, and columns 5 and 8 may not exceed the area's block and road pools.
			Assert.InRange (t[n, 0], 1, t[n, 2]);
			Assert.True (t[n, 1] > 0);
			Assert.InRange (t[n, 4], 0, t[n, 5] - 1);
			Assert.InRange (t[n, 5], 1, blocks[area]);
			Assert.InRange (t[n, 6], 1, 9);
			Assert.InRange (t[n, 7], 0, t[n, 8] - 1);
			Assert.InRange (t[n, 8], 1, roads[area]);
			Assert.InRange (t[n, 9], 1, 2);
		}
	}
}
