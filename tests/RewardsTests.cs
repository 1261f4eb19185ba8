/*
 * Covers the bonus mini game, the prize buttons, pausing, the medal award screen and what it
 * reports, and the store catalogue. make and prize build bare objects tagged "Untagged".
 * awardScene fills an AwardLevelCtl and a GameMaster with the fewest objects its start-up reads.
 * It then runs one step, so start-up has already placed the hero and chosen the medal before each
 * test looks. Timed sequences are driven with Host.run and checked between runs.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardsTests : GameTest {
	static GameObject make (string name, bool active = true, GameObject parent = null) => Scenes.make (name, parent, "Untagged", active);

	/// <summary>
	/// Each value becomes a child named "prize" + value under the button. PrizeButton cycles
	/// through them, and the selected child's name shows which value it is holding.
	/// </summary>
	static GameObject prize (params int[] values) {
		GameObject button = make ("Prize");
		button.AddComponent<AudioSource> ();
		button.AddComponent<PrizeButton> ().prizes = values.Select (value => make ("prize" + value, true, button)).ToArray ();
		return button;
	}

	static AwardLevelCtl awardScene (int levelNumber, int colour) {
		GameMaster gameMaster = make ("GameMaster").AddComponent<GameMaster> ();
		gameMaster.currentLevel = levelNumber;
		gameMaster.medalColorWon = colour;
		LoadSelections outfit = gameMaster.gameObject.AddComponent<LoadSelections> ();
		// One texture and one colour array are shared across every outfit slot.
		outfit.paintJobs = new[] {new Texture ()};
		outfit.topTextures = outfit.paintJobs;
		outfit.pantsTextures = outfit.paintJobs;
		outfit.shoeTextures = outfit.paintJobs;
		outfit.basicShirtColors = new Color32[1];
		outfit.basicShoeColors = outfit.basicShirtColors;
		AwardLevelCtl award = make ("Award").AddComponent<AwardLevelCtl> ();
		award.gameObject.AddComponent<AudioSource> ();
		award.gameHero = Scenes.outfitParts (make ("Hero"));
		make ("model", true, award.gameHero).AddComponent<Animation> ();
		// The three cameras start disabled; the award sequence turns them on one at a time.
		award.cameras = new[] {make ("Camera"), make ("Camera"), make ("Camera")};
		foreach (GameObject camera in award.cameras) {
			camera.AddComponent<Camera> ().enabled = false;
		}
		award.standingPositions = new[] {make ("Stand"), make ("Stand"), make ("Stand")};
		for (int i = 0; i < 3; i++) {
			// Stands sit at x 1, 2 and 3, so the hero's x position shows which medal colour placed
			// them.
			award.standingPositions[i].transform.position = Vector3.right * (i + 1);
		}
		// Nine medal textures. The medal test's rows pick Suburbia bronze 0, silver 1,
		// Metropolitan gold 5 and Countryside gold 8.
		award.medalTextures = Enumerable.Range (0, 9).Select (i => new Texture2D (1, 1)).ToArray ();
		// The medal's holder starts inactive, so the medal counts as active in the hierarchy only
		// once the holder is shown.
		award.medal = make ("Medal", true, make ("Holder", false));
		award.medal.AddComponent<MeshRenderer> ();
		award.subTitleText = make ("Sub");
		award.mainPanel = make ("Panel", false);
		award.buttonLogin = make ("Login");
		award.buttonAchievement = make ("Achievements");
		award.buttonLeaderboard = make ("Leaderboards");
		award.subTitleText.AddComponent<Text> ();
		award.clickBlingSound = new AudioClip ("bling");
		Host.step ();
		return award;
	}

	[Theory]
	[InlineData (5, 5, 5, 5)]
	[InlineData (5, 5, 3, 0)]
	[InlineData (0, 0, 0, 0)]
	public void miniGamePaysThreeEqualPositives (int first, int second, int third, int pay) {
		// Pays only when all three buttons hold the same positive value: 5,5,5 pays 5, while 5,5,3
		// and 0,0,0 pay nothing.
		load (3);
		MiniGame miniGame = make ("MiniGame").AddComponent<MiniGame> ();
		AudioSource audio = miniGame.gameObject.AddComponent<AudioSource> ();
		miniGame.cashPS = miniGame.gameObject.AddComponent<ParticleSystem> ();
		miniGame.gameOverPanel = level.gameOverPanel;
		miniGame.miniGamePanel = make ("Mini");
		miniGame.finishCam = make ("Cam");
		miniGame.buttonContinueGO = make ("Go", false);
		miniGame.finishCam.AddComponent<Camera> ().enabled = false;
		// Each button is filled with one repeated value, so its pressed value is fixed however far
		// it has cycled.
		miniGame.button1 = prize (first, first, first);
		miniGame.button2 = prize (second, second, second);
		miniGame.button3 = prize (third, third, third);
		miniGame.clapSound = new AudioClip ("clap");
		miniGame.celebrateSound = new AudioClip ("yay");
		miniGame.loseSound = new AudioClip ("lose");
		// The bonus prompt starts open so the last assert shows buttonContinue hides it.
		level.bonusPromptPanel.SetActive (true);
		Host.step ();
		foreach (GameObject button in new[] {miniGame.button1, miniGame.button2, miniGame.button3}) {
			button.GetComponent<PrizeButton> ().buttonPress ();
		}
		Host.run (1);
		// The same pay is added to the level's bucks, the master's lifetime total and the store's
		// currency balance.
		Assert.Equal (new[] {pay, pay, pay}, new[] {level.bucks, master.totalBucksEarned, StoreInventory.GetItemBalance ("currency_bucks")});
		// A losing game leaves the tally text empty instead of writing 0.
		Assert.Equal (pay > 0 ? pay + "" : "", find<Text> ("Tally1").text);
		Assert.Equal (pay > 0 ? new[] {"clap", "yay"} : new[] {"lose"}, audio.played.Select (clip => clip.name));
		miniGame.buttonContinue ();
		Assert.True (miniGame.buttonContinueGO.activeSelf && miniGame.finishCam.GetComponent<Camera> ().enabled && level.gameOverPanel.activeSelf);
		Assert.False (miniGame.miniGamePanel.activeSelf || level.bonusPromptPanel.activeSelf);
	}

	[Fact]
	public void prizeCyclesUntilPressed () {
		PrizeButton button = prize (1, 2, 3).GetComponent<PrizeButton> ();
		// Twelve frames are enough for the button to land on each of its three prizes.
		Assert.Equal (3, Enumerable.Range (0, 12).Select (i => { Host.step (); return button.value; }).Distinct ().Count ());
		button.buttonPress ();
		int value = button.value;
		Host.run (1);
		// After the press, the value stays fixed for a further second, and only the child that
		// matches it stays visible.
		Assert.Equal (value, button.value);
		Assert.Equal ("prize" + value, Assert.Single (button.prizes, shown => shown.activeSelf).name);
	}

	[Fact]
	public void pauseStopsClockUntilResume () {
		chooseLevel (1);
		level.pauseGame ();
		Animator animator = level.pausePanel.GetComponent<Animator> ();
		Assert.True (animator.GetBool ("open"));
		PmBg pauseMenu = animator.GetComponent<PmBg> ();
		// justStopTime and stopOpen are called by hand, standing in for the pause menu's animation
		// events.
		pauseMenu.justStopTime ();
		pauseMenu.stopOpen ();
		Host.run (3);
		Text time = find<Text> ("TimeText");
		// Three seconds pass while paused, yet the timer still reads its starting 60.
		Assert.Equal ("60", time.text);
		level.resumeGame ();
		Assert.True (animator.GetBool ("close") && !animator.GetBool ("open"));
		Host.run (3);
		// The timer counts down again only after resumeGame, which flips the animator from open to
		// close.
		Assert.Equal ("57", time.text);
	}

	[Fact]
	public void awardSequenceRevealsMedal () {
		AwardLevelCtl award = awardScene (40, 2);
		Animation animation = award.gameHero.GetComponentInChildren<Animation> ();
		// One digit per camera, 1 when that camera is enabled.
		System.Func<string> cameras = () => string.Concat (award.cameras.Select (camera => camera.GetComponent<Camera> ().enabled ? 1 : 0));
		Assert.Equal ("100", cameras ());
		Assert.False (award.buttonAchievement.activeSelf || award.buttonLeaderboard.activeSelf);
		// The camera switches at about 5 s and again 7 s later. The hero is then raising the
		// medal, and the panel waits 3 s more.
		Host.run (5.1f);
		Assert.Equal ("010", cameras ());
		Host.run (7);
		Assert.Equal ("001", cameras ());
		Assert.Equal ("raisemedal", animation.playing);
		Assert.False (award.mainPanel.activeSelf);
		Host.run (3);
		Assert.True (award.mainPanel.activeSelf);
		// The medal stays hidden until the raise animation stops; the bling plays then.
		Assert.False (award.medal.activeInHierarchy);
		animation.Stop ();
		Host.step ();
		Assert.True (award.medal.activeInHierarchy);
		Assert.Equal ("bling", award.GetComponent<AudioSource> ().played.Single ().name);
		// After login, the login button hides and the achievement and leaderboard buttons show.
		award.googleLogin ();
		Host.step ();
		Assert.True (!award.buttonLogin.activeSelf && award.buttonAchievement.activeSelf && award.buttonLeaderboard.activeSelf);
		award.butAchievement ();
		award.butLeaderboards ();
		Assert.True (Social.achievementsShown && Social.leaderboardShown);
	}

	[Theory]
	[InlineData (8, 1, "Suburbia's bronze", 0)]
	[InlineData (16, 2, "Suburbia's silver", 1)]
	[InlineData (48, 3, "Metropolitan's gold", 5)]
	[InlineData (72, 0, "Countryside's gold", 8)]
	public void medalByLevelHeroByColour (int levelNumber, int colour, string medal, int texture) {
		AwardLevelCtl award = awardScene (levelNumber, colour);
		// Colours 1 to 3 move the hero to the stand at that x; colour 0 leaves it at x 0.
		Assert.Equal (colour, (int) award.gameHero.transform.position.x);
		Assert.EndsWith (" " + medal + " medal", award.subTitleText.GetComponent<Text> ().text);
		Assert.Same (award.medalTextures[texture], award.medal.GetComponent<MeshRenderer> ().material.mainTexture);
	}

	[Theory]
	[InlineData (true, 1)]
	[InlineData (false, 3)]
	public void awardLeavesToMenuOrSelect (bool menu, int scene) {
		AwardLevelCtl award = awardScene (8, 1);
		// An empty scene body lets the load finish without building a scene.
		Host.scenes[scene] = () => {};
		// restartLevel is set first so the assert shows that only the select-level path clears it.
		master.restartLevel = true;
		if (menu) {
			award.goToMainMenu ();
		} else {
			award.goToSelectLevel ();
		}
		Host.step ();
		Assert.Equal (scene, Application.loadedLevel);
		Assert.Equal (menu, master.restartLevel);
	}

	[Theory]
	[InlineData (7, 24, 0)]
	[InlineData (8, 25, 2)]
	[InlineData (41, 60, 7)]
	[InlineData (72, 100, 12)]
	public void endGameReportsAchievements (int levelNumber, int score, int count) {
		// Achievement progress count rises with level and score: level 7 with score 24 reports
		// none, 8 with 25 reports 2, 41 with 60 reports 7, and 72 with 100 reports 12.
		chooseLevel (levelNumber);
		level.score = score;
		level.bucks = 3;
		// Delivering exactly passScore pizzas is reported as that count in the DELIVER_PIZZA
		// event.
		level.pizzasDelivered = level.passScore;
		level.setFinishType (2);
		level.endGame ();
		Assert.Equal (count, Social.reportedProgress.Count);
		PlayGamesPlatform games = PlayGamesPlatform.Instance;
		// Each of the three incremental achievements advances by the 3 bucks earned.
		Assert.Equal (new[] {3, 3, 3}, games.achievementSteps.Values);
		Assert.Equal (new uint[] {1, (uint) level.passScore}, new[] {"UNLOCK_LEVEL", "DELIVER_PIZZA"}.Select (name => games.Events.counts["EVENT_ID_" + name]));
	}

	[Fact]
	public void storeHoldsCatalogue () {
		new GameObject ("GameMaster").AddComponent<GameMaster> ().startStoreSystem ();
		Dictionary<string, VirtualItem> items = SoomlaStore.items;
		IEnumerable<VirtualCurrencyPack> packs = items.Values.OfType<VirtualCurrencyPack> ();
		// Three currency packs of 1500, 5000 and 10000, each pointing at a currency that exists in
		// the item table.
		Assert.Equal (new[] {1500, 5000, 10000}, packs.Select (pack => pack.CurrencyAmount));
		Assert.All (packs, pack => Assert.IsType<VirtualCurrency> (items[pack.CurrencyItemId]));
		Assert.IsType<LifetimeVG> (items["bonuslevel"]);
		VirtualCategory category = Assert.Single (SoomlaStore.categories);
		// A single category lists three goods in this order, and each resolves to a VirtualGood.
		Assert.Equal (new[] {"item_1", "bonuslevel", "supportdev"}, category.GoodItemIds);
		Assert.All (category.GoodItemIds, id => Assert.IsAssignableFrom<VirtualGood> (items[id]));
	}
}
