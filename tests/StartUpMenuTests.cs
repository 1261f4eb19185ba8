/*
 * Covers start-up and the main menu. Scene 0 fills the object pools and then loads the menu, while
 * the GameMaster stays alive. The menu starts the store, merges the disk save and, when signed in,
 * the cloud save, and dresses the hero. Saves are comma-separated strings. state writes a master
 * to disk and reads the text back, so merge results can be compared as text. The rest check the
 * menu buttons, panels, sound, language, share links and the save round trip.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class StartUpMenuTests : GameTest {

	static ObjectPool pool { get { return master.GetComponent<ObjectPool> (); } }
	static MainMenuCtl menu { get { return find<MainMenuCtl> ("MainMenu"); } }

	/// <summary>
	/// The order fixes which expected count lines up with which pool in the start-up assert.
	/// </summary>
	static List<GameObject>[] lists (ObjectPool p) {
		return new[] {p.levelBlockResList, p.levelBlockCityList, p.levelBlockFarmList, p.levelBlockResRoadsList, p.levelBlockFarmRoadsList,
			p.carsList, p.rigidCarsList, p.wCharsList, p.coinList, p.strawList, p.cowsRunningList, p.pickupList};
	}

	/// <summary>
	/// Saving before loading means the returned text is exactly what SaveToDisk wrote for this
	/// master.
	/// </summary>
	static string state (GameMaster g) {
		g.SaveToDisk ();
		return GameMaster.LoadFromDisk ();
	}

	static GameMaster newMaster (string text) {
		GameMaster g = new GameObject ("GameMaster").AddComponent<GameMaster> ();
		g.MergeWith (text);
		return g;
	}

	/// <summary>Start-up builds every pool off under PoolHolder (a third road prefab gets 2), then the menu loads and GameMaster stays.</summary>
	[Fact]
	public void startUpFillsPoolsAndLoadsMenu () {
		Host.scenes[0] = () => {
			Scenes.startUp ();
			ObjectPool p = GameObject.Find ("GameMaster").GetComponent<ObjectPool> ();
			// A third road prefab is added to the residential road list during start-up, before
			// the pools are built. It ends up with two copies, as the assert below checks.
			p.levelBlocksResRoads = p.levelBlocksResRoads.Append (Host.prefab ("Road")).ToArray ();
		};
		load (1);
		ObjectPool p = pool;
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotNull (GameObject.Find ("MainMenu"));
		// Counts follow the order from lists: for example 60 cars, 3 rigid cars and 40 running
		// cows.
		Assert.Equal (new[] {8, 8, 10, 14, 6, 60, 3, 15, 5, 20, 40, 6}, lists (p).Select (l => l.Count));
		Assert.Equal (2, p.levelBlockResRoadsList.Count (r => r.name == "Road(Clone)_pool"));
		foreach (GameObject go in lists (p).SelectMany (l => l)) {
			// Each pooled object starts inactive, carries the "_pool" suffix and is parented under
			// PoolHolder.
			Assert.True (go != null && !go.activeSelf);
			Assert.EndsWith ("_pool", go.name);
			Assert.Same (p.PoolHolder, go.transform.parent);
		}
		// Cars and running cows are each built from two prefabs, so each list holds two distinct
		// names.
		Assert.Equal (new[] {2, 2}, new[] {p.carsList, p.cowsRunningList}.Select (l => l.Select (c => c.name).Distinct ().Count ()));
	}

	[Fact]
	public void disableObjectsTurnsPoolOff () {
		load (1);
		ObjectPool p = pool;
		List<GameObject> all = lists (p).SelectMany (l => l).ToList ();
		// Every pooled object is switched on first, so the assert shows disableObjects turns them
		// all off while leaving PoolHolder active.
		all.ForEach (go => go.SetActive (true));
		p.disableObjects ();
		Assert.DoesNotContain (all, go => go.activeSelf);
		Assert.True (p.PoolHolder.gameObject.activeSelf);
	}

	/// <summary>The menu starts the store, merges the disk save (and the cloud save when signed in) and dresses the hero.</summary>
	[Theory]
	[InlineData (false, 5, 10)]
	[InlineData (true, 9, 11)]
	public void menuStartMergesSaveAndDressesHero (bool signedIn, int unlocked, int top) {
		// The first field is the unlocked level (5) and the eighth is the top (10). The cloud save
		// raises them to 9 and 11.
		PlayerPrefs.SetString ("progress", "5,100,50,2,3,1,4,10,0,1,2");
		if (signedIn) {
			Social.localUser.authenticated = true;
			// The cloud save is read only when the local user is authenticated, so the signed-out
			// row keeps the disk values.
			GooglePlayGames.PlayGamesPlatform.Instance.SavedGame.saves["progress"] = System.Text.Encoding.UTF8.GetBytes ("9,100,50,2,3,1,4,11,0,1,2");
		}
		load (1);
		Assert.True (Soomla.Store.SoomlaStore.Initialized);
		Assert.Equal (7, Soomla.Store.SoomlaStore.items.Count);
		Assert.Contains (SoomlaAssets.BONUSLEVEL_ITEM_ID, Soomla.Store.SoomlaStore.items.Keys);
		Assert.Equal (unlocked, master.unlockedLevel);
		Assert.Equal (top, master.currentTopID);
		Assert.True (menu.heroObj.activeSelf);
		SkinnedMeshRenderer top2 = find<SkinnedMeshRenderer> ("top2");
		Assert.True (top2.enabled);
		// Tops of 10 and up use topTextures[top - 9] on top2; top 11 picks index 2.
		Assert.Same (master.GetComponent<LoadSelections> ().topTextures[top - 9], top2.material.mainTexture);
		Assert.True (find<MeshRenderer> ("EngineUpgrade1").enabled);
	}

	[Theory]
	[InlineData ("creditsButton", "PanelCredits", "ButtonCreditsMenu")]
	[InlineData ("showMainMenu", "PanelMain", "ButtonPlay")]
	[InlineData ("showExitMenu", "PanelExit", "ButtonExitYes")]
	[InlineData ("showOptionsMenu", "PanelOptions", "ButtonOptionsSound")]
	public void panelButtonsShowOnePanel (string button, string panel, string selected) {
		load (1);
		MainMenuCtl m = menu;
		GameObject[] panels = {m.panelMain, m.panelCredits, m.panelExit, m.panelOptions};
		// Every panel starts visible, so a single active panel afterwards proves the others were
		// hidden.
		foreach (GameObject x in panels) x.SetActive (true);
		m.SendMessage (button);
		Assert.Equal (new[] {panel}, panels.Where (x => x.activeSelf).Select (x => x.name));
		// Each panel puts the event system's selection on its own first button.
		Assert.Equal (selected, m.eSystem.GetComponent<EventSystem> ().currentSelectedGameObject.name);
		Assert.Equal ("clickBad", m.GetComponent<AudioSource> ().played.Last ().name);
	}

	/// <summary>Exit quits, unlock all sets 73, delete save clears the progress, play loads scene 2.</summary>
	[Fact]
	public void menuActionButtons () {
		load (1);
		MainMenuCtl m = menu;
		m.exitGame ();
		Assert.True (Application.quitRequested);
		m.unlockAllLevels ();
		Assert.Equal (73, master.unlockedLevel);
		// The save is written first so that an empty read afterwards shows deleteSave removed it.
		master.SaveToDisk ();
		m.deleteSave ();
		Assert.Equal ("", GameMaster.LoadFromDisk ());
		m.loadSelectionScreen ();
		Assert.Equal ("clickGood", m.GetComponent<AudioSource> ().played.Last ().name);
		// The scene load happens on the next step; the click sound plays at once.
		Host.step ();
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void soundToggleSwitchesLabelAndListener () {
		load (1);
		MainMenuCtl m = menu;
		Text label = m.buttonSound.GetComponent<Text> ();
		m.buttonSoundSwitch ();
		Host.step ();
		Assert.Equal ("Sound: Off", label.text);
		// Switching sound off pauses AudioListener and clears soundOn; switching again restores
		// both.
		Assert.True (AudioListener.pause);
		Assert.False (master.soundOn);
		m.buttonSoundSwitch ();
		Host.step ();
		Assert.Equal ("Sound: On", label.text);
		Assert.False (AudioListener.pause);
		Assert.Equal ("clickGood", m.GetComponent<AudioSource> ().played.Last ().name);
	}

	[Fact]
	public void languageSwitchReloadsMenuInSpanish () {
		load (1);
		MainMenuCtl old = menu;
		old.langSwitch ("ES");
		Host.step ();
		Assert.Equal (1, Application.loadedLevel);
		// Unity's == reports a destroyed object as null, so this shows the menu was rebuilt by the
		// reload.
		Assert.True (old == null);
		Assert.Equal ("Sonido: Sí", menu.buttonSound.GetComponent<Text> ().text);
	}

	[Theory]
	[InlineData ("inviteFriends", "https://www.facebook.com/sharer/sharer.php?u=")]
	[InlineData ("shareURLTwitter", "https://twitter.com/intent/tweet?text=")]
	[InlineData ("shareURLEmail", "mailto:?subject=")]
	[InlineData ("shareWithFriend", "sms:?body=")]
	public void shareButtonsOpenServicePage (string button, string page) {
		load (1);
		menu.SendMessage (button);
		Assert.StartsWith (page, Application.lastOpenedURL);
		// Each share link carries the game link from SharingMaster in URL-escaped form.
		Assert.Contains (System.Uri.EscapeDataString (master.GetComponent<SharingMaster> ().gameLink), Application.lastOpenedURL);
	}

	/// <summary>Merging keeps the higher progress values, takes the saved outfit, and ignores an empty text.</summary>
	[Theory]
	[InlineData ("", "3,200,50,1,1,1,2,3,4,1,1")]
	[InlineData ("1,900,10,5,0,2,7,11,14,0,0", "3,900,50,5,1,2,7,11,14,0,0")]
	[InlineData ("5,100,60,0,2,0,0,0,0,0,0", "5,200,60,1,2,1,0,0,0,0,0")]
	public void mergeWithRules (string saved, string expected) {
		// The first six fields take the higher of current and saved, and the last five are taken
		// from the saved text. Example: "1,900,10,5,0,2,7,11,14,0,0" gives 3,900,50,5,1,2 then
		// 7,11,14,0,0. An empty text changes nothing.
		GameMaster g = newMaster ("3,200,50,1,1,1,2,3,4,1,1");
		g.MergeWith (saved);
		Assert.Equal (expected, state (g));
	}

	[Fact]
	public void saveToDiskRoundTrip () {
		GameMaster g = newMaster ("");
		g.unlockedLevel = 12; g.highScore = 3400; g.totalBucksEarned = 77; g.upgradeBattery = 4; g.currentShoeID = 6;
		g.SaveToDisk ();
		// A fresh master merged from the disk text gets back each field set above.
		GameMaster c = newMaster (GameMaster.LoadFromDisk ());
		Assert.Equal (new[] {12, 3400, 77, 4, 6}, new[] {c.unlockedLevel, c.highScore, c.totalBucksEarned, c.upgradeBattery, c.currentShoeID});
	}
}
