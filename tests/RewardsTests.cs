using System.Linq;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardsTests : GameTest {
	static GameObject mk (string n, bool on = true, GameObject p = null) => Scenes.make (n, p, "Untagged", on);

	static GameObject prize (params int[] vs) {
		var b = mk ("Prize");
		b.AddComponent<AudioSource> ();
		b.AddComponent<PrizeButton> ().prizes = vs.Select (v => mk ("prize" + v, true, b)).ToArray ();
		return b;
	}

	static AwardLevelCtl award (int lvl, int colour) {
		var g = mk ("GameMaster").AddComponent<GameMaster> ();
		(g.currentLevel, g.medalColorWon) = (lvl, colour);
		var ls = g.gameObject.AddComponent<LoadSelections> ();
		ls.paintJobs = ls.topTextures = ls.pantsTextures = ls.shoeTextures = new[] {new Texture ()};
		ls.basicShirtColors = ls.basicShoeColors = new Color32[1];
		var a = mk ("Award").AddComponent<AwardLevelCtl> ();
		a.gameObject.AddComponent<AudioSource> ();
		a.gameHero = Scenes.outfitParts (mk ("Hero"));
		mk ("model", true, a.gameHero).AddComponent<Animation> ();
		a.cameras = new[] {mk ("c"), mk ("c"), mk ("c")};
		foreach (var c in a.cameras) c.AddComponent<Camera> ().enabled = false;
		a.standingPositions = new[] {mk ("s"), mk ("s"), mk ("s")};
		for (int i = 0; i < 3; i++) a.standingPositions[i].transform.position = Vector3.right * (i + 1);
		a.medalTextures = Enumerable.Range (0, 9).Select (i => new Texture2D (1, 1)).ToArray ();
		a.medal = mk ("Medal", true, mk ("Holder", false));
		a.medal.AddComponent<MeshRenderer> ();
		(a.subTitleText, a.mainPanel, a.buttonLogin, a.buttonAchievement, a.buttonLeaderboard) = (mk ("Sub"), mk ("Panel", false), mk ("L"), mk ("A"), mk ("B"));
		a.subTitleText.AddComponent<Text> ();
		a.clickBlingSound = new AudioClip ("bling");
		Host.step ();
		return a;
	}

	[Theory]
	[InlineData (5, 5, 5, 5)]
	[InlineData (5, 5, 3, 0)]
	[InlineData (0, 0, 0, 0)]
	public void miniGamePaysThreeEqualPositives (int a, int b, int c, int pay) {
		load (3);
		var m = mk ("MiniGame").AddComponent<MiniGame> ();
		var au = m.gameObject.AddComponent<AudioSource> ();
		m.cashPS = m.gameObject.AddComponent<ParticleSystem> ();
		m.gameOverPanel = level.gameOverPanel;
		(m.miniGamePanel, m.finishCam, m.buttonContinueGO) = (mk ("Mini"), mk ("Cam"), mk ("Go", false));
		m.finishCam.AddComponent<Camera> ().enabled = false;
		(m.button1, m.button2, m.button3) = (prize (a, a, a), prize (b, b, b), prize (c, c, c));
		(m.clapSound, m.celebrateSound, m.loseSound) = (new AudioClip ("clap"), new AudioClip ("yay"), new AudioClip ("lose"));
		level.bonusPromptPanel.SetActive (true);
		Host.step ();
		foreach (var x in new[] {m.button1, m.button2, m.button3}) x.GetComponent<PrizeButton> ().buttonPress ();
		Host.run (1);
		Assert.Equal (new[] {pay, pay, pay}, new[] {level.bucks, master.totalBucksEarned, StoreInventory.GetItemBalance ("currency_bucks")});
		Assert.Equal (pay > 0 ? pay + "" : "", find<Text> ("Tally1").text);
		Assert.Equal (pay > 0 ? new[] {"clap", "yay"} : new[] {"lose"}, au.played.Select (s => s.name));
		m.buttonContinue ();
		Assert.True (m.buttonContinueGO.activeSelf && m.finishCam.GetComponent<Camera> ().enabled && level.gameOverPanel.activeSelf);
		Assert.False (m.miniGamePanel.activeSelf || level.bonusPromptPanel.activeSelf);
	}

	[Fact]
	public void prizeCyclesUntilPressed () {
		var p = prize (1, 2, 3).GetComponent<PrizeButton> ();
		Assert.Equal (3, Enumerable.Range (0, 12).Select (i => { Host.step (); return p.value; }).Distinct ().Count ());
		p.buttonPress ();
		int v = p.value;
		Host.run (1);
		Assert.Equal (v, p.value);
		Assert.Equal ("prize" + v, Assert.Single (p.prizes, x => x.activeSelf).name);
	}

	[Fact]
	public void pauseStopsClockUntilResume () {
		chooseLevel (1);
		level.pauseGame ();
		var an = level.pausePanel.GetComponent<Animator> ();
		Assert.True (an.GetBool ("open"));
		var pm = an.GetComponent<PmBg> ();
		pm.justStopTime ();
		pm.stopOpen ();
		Host.run (3);
		var t = find<Text> ("TimeText");
		Assert.Equal ("60", t.text);
		level.resumeGame ();
		Assert.True (an.GetBool ("close") && !an.GetBool ("open"));
		Host.run (3);
		Assert.Equal ("57", t.text);
	}

	[Fact]
	public void awardSequenceRevealsMedal () {
		var a = award (40, 2);
		var an = a.gameHero.GetComponentInChildren<Animation> ();
		System.Func<string> cams = () => string.Concat (a.cameras.Select (c => c.GetComponent<Camera> ().enabled ? 1 : 0));
		Assert.Equal ("100", cams ());
		Assert.False (a.buttonAchievement.activeSelf || a.buttonLeaderboard.activeSelf);
		Host.run (5.1f);
		Assert.Equal ("010", cams ());
		Host.run (7);
		Assert.Equal ("001", cams ());
		Assert.Equal ("raisemedal", an.playing);
		Assert.False (a.mainPanel.activeSelf);
		Host.run (3);
		Assert.True (a.mainPanel.activeSelf);
		Assert.False (a.medal.activeInHierarchy);
		an.Stop ();
		Host.step ();
		Assert.True (a.medal.activeInHierarchy);
		Assert.Equal ("bling", a.GetComponent<AudioSource> ().played.Single ().name);
		a.googleLogin ();
		Host.step ();
		Assert.True (!a.buttonLogin.activeSelf && a.buttonAchievement.activeSelf && a.buttonLeaderboard.activeSelf);
		a.butAchievement ();
		a.butLeaderboards ();
		Assert.True (Social.achievementsShown && Social.leaderboardShown);
	}

	[Theory]
	[InlineData (8, 1, "Suburbia's bronze", 0)]
	[InlineData (16, 2, "Suburbia's silver", 1)]
	[InlineData (48, 3, "Metropolitan's gold", 5)]
	[InlineData (72, 0, "Countryside's gold", 8)]
	public void medalByLevelHeroByColour (int lvl, int colour, string medal, int tex) {
		var a = award (lvl, colour);
		Assert.Equal (colour, (int) a.gameHero.transform.position.x);
		Assert.EndsWith (" " + medal + " medal", a.subTitleText.GetComponent<Text> ().text);
		Assert.Same (a.medalTextures[tex], a.medal.GetComponent<MeshRenderer> ().material.mainTexture);
	}

	[Theory]
	[InlineData (true, 1)]
	[InlineData (false, 3)]
	public void awardLeavesToMenuOrSelect (bool menu, int scene) {
		var a = award (8, 1);
		Host.scenes[scene] = () => {};
		master.restartLevel = true;
		if (menu) a.goToMainMenu (); else a.goToSelectLevel ();
		Host.step ();
		Assert.Equal (scene, Application.loadedLevel);
		Assert.Equal (menu, master.restartLevel);
	}

	[Theory]
	[InlineData (7, 24, 0)]
	[InlineData (8, 25, 2)]
	[InlineData (41, 60, 7)]
	[InlineData (72, 100, 12)]
	public void endGameReportsAchievements (int lvl, int score, int count) {
		chooseLevel (lvl);
		(level.score, level.bucks, level.pizzasDelivered) = (score, 3, level.passScore);
		level.setFinishType (2);
		level.endGame ();
		Assert.Equal (count, Social.reportedProgress.Count);
		var g = PlayGamesPlatform.Instance;
		Assert.Equal (new[] {3, 3, 3}, g.achievementSteps.Values);
		Assert.Equal (new uint[] {1, (uint) level.passScore}, new[] {"UNLOCK_LEVEL", "DELIVER_PIZZA"}.Select (e => g.Events.counts["EVENT_ID_" + e]));
	}

	[Fact]
	public void storeHoldsCatalogue () {
		new GameObject ("GameMaster").AddComponent<GameMaster> ().startStoreSystem ();
		var i = SoomlaStore.items;
		var k = i.Values.OfType<VirtualCurrencyPack> ();
		Assert.Equal (new[] {1500, 5000, 10000}, k.Select (x => x.CurrencyAmount));
		Assert.All (k, x => Assert.IsType<VirtualCurrency> (i[x.CurrencyItemId]));
		Assert.IsType<LifetimeVG> (i["bonuslevel"]);
		var c = Assert.Single (SoomlaStore.categories);
		Assert.Equal (new[] {"item_1", "bonuslevel", "supportdev"}, c.GoodItemIds);
		Assert.All (c.GoodItemIds, g => Assert.IsAssignableFrom<VirtualGood> (i[g]));
	}
}
