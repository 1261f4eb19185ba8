/*
 * Checks that the outfit and scooter selections stored in the "progress" save are turned into
 * which hero and scooter parts are shown, and which textures and colours they use. menu writes the
 * save and loads scene 1. The tests then change GameMaster fields and call loadSelections again to
 * check the bands in between. shown turns each named renderer's enabled flag into a 1 or 0, in the
 * order the name arrays are given. That lets one string assert cover a whole band of parts. The
 * later tests cover item buttons, category panels and level locks, built directly with Scenes.add.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using Xunit;

public class OutfitSelectTests : GameTest {
	/// <summary>
	/// Order matters: shown reads these names left to right, so each expected digit string lines up
	/// with these positions.
	/// </summary>
	static string[] eng = "EngineUpgrade1 EngineUpgrade2 EngineUpgrade3 EngineUpgrade4 EngineUpgrade005".Split (),
		bat = "batteryHolder battery1 battery2 battery3 battery4 battery5 battery6".Split (),
		wear = "top1 top2 head1 head2 helmet1 helmet2".Split ();
	static Material mat (string n) => find<Renderer> (n).material;
	/// <summary>
	/// Example: if only EngineUpgrade1 and battery1 are enabled, shown(eng, bat) gives "10000" +
	/// "0100000".
	/// </summary>
	static string shown (params string[][] g) => string.Concat (g.SelectMany (x => x).Select (n => find<Renderer> (n).enabled ? 1 : 0));
	/// <summary>
	/// Writes the save before loading scene 1, so the menu dresses the hero from it; the
	/// LoadSelections on the master object holds the texture and colour tables the asserts compare
	/// against.
	/// </summary>
	static LoadSelections menu (string save) {
		PlayerPrefs.SetString ("progress", save);
		load (1);
		return master.GetComponent<LoadSelections> ();
	}

	/// The menu dresses the hero from the save.
	[Fact]
	public void menuDressesHero () {
		LoadSelections o = menu ("1,0,0,5,9,0,7,10,16,2,3");
		// Engines, then battery parts, then wear slots; each digit is one renderer's enabled flag.
		Assert.Equal ("11100" + "1111110" + "010101", shown (eng, bat, wear));
		Assert.Same (o.paintJobs[3], mat ("body").mainTexture);
		Assert.Equal ((Color)o.scooterBSColors[4], mat ("body").color);
		// The body's paint texture must not spread to the battery material.
		Assert.Null (mat ("battery1").mainTexture);
		Assert.Same (o.pantsTextures[2], mat ("pants1").mainTexture);
		Assert.Equal ((Color)o.basicShoeColors[3], mat ("shoes1").color);
		// Skin 0 with a fresh loadSelections call resets the body tint to white, so the tint comes
		// from the skin and not from the earlier load.
		master.currentSkinID = 0;
		o.loadSelections ();
		Assert.Equal (Color.white, mat ("body").color);
	}

	/// c: body tint, 10+ for PS colours; skin 15 keeps the paint.
	[Theory]
	[InlineData (0, 0, 2, "000000000000", 2, -1)]
	[InlineData (2, 2, 3, "100001100000", 3, 0)]
	[InlineData (3, 4, 12, "110001110000", 3, 9)]
	[InlineData (8, 9, 13, "111101111110", 4, 10)]
	[InlineData (9, 10, 15, "111111111111", 1, -1)]
	public void scooterBands (int speed, int battery, int skin, string parts, int tex, int c) {
		// The save's own values are overwritten below, so each row depends only on its speed,
		// battery and skin.
		LoadSelections o = menu ("1,0,0,10,10,0,1,0,0,0,0");
		GameMaster m = master;
		m.upgradeSpeed = speed; m.upgradeBattery = battery; m.currentSkinID = skin;
		o.loadSelections ();
		// From the rows: engines go 0, 1, 2, 4, 5 shown for speed 0, 2, 3, 8, 9, and the battery
		// holder plus 0, 1, 2, 5, 6 batteries show for battery 0, 2, 4, 9, 10.
		Assert.Equal (parts, shown (eng, bat));
		Assert.Same (o.paintJobs[tex], mat ("body").mainTexture);
		// Decodes c: below 0 means white, 0 to 9 indexes scooterBSColors, and 10 and up indexes
		// scooterPSColors at c - 10. Example: skin 13 gives c 10, so scooterPSColors[0].
		Assert.Equal (c < 0 ? Color.white : c < 10 ? o.scooterBSColors[c] : o.scooterPSColors[c - 10], mat ("body").color);
	}

	/// Helmet bands and tops 10/11.
	[Theory]
	[InlineData (0, 9, "101000", -1, 0)]
	[InlineData (3, 11, "010110", 3, 0)]
	[InlineData (13, 10, "010110", 4, 9)]
	[InlineData (14, 0, "100101", 5, 0)]
	[InlineData (23, 0, "100101", 5, 9)]
	[InlineData (24, 0, "100000", -1, 0)]
	public void outfitBands (int helmet, int top, string parts, int tex, int color) {
		// Helmet 0, 3, 13, 14, 23 and 24 cover both sides of each band edge in the rows below.
		LoadSelections o = menu ("1,0,0,0,0,0,0,11,16,0,0");
		master.currentHelmetID = helmet; master.currentTopID = top;
		o.loadSelections ();
		// Slots read top1 top2 head1 head2 helmet1 helmet2. Example: helmet 3 with top 11 gives
		// "010110", which is top2, head2 and helmet1.
		Assert.Equal (parts, shown (wear));
		// Tops below 10 use topTextures[0] on top1; tops 10 and up use index top - 9 on top2, so
		// top 11 picks topTextures[2].
		Assert.Same (o.topTextures[top < 10 ? 0 : top - 9], mat (top < 10 ? "top1" : "top2").mainTexture);
		// A tex of -1 marks rows with no helmet shown, so no helmet material is checked.
		if (tex >= 0) {
			// Helmets below 14 go on helmet1, others on helmet2. The texture index steps 3, 4, 5
			// as the helmet crosses 3, 13 and 14.
			Material m = mat (helmet < 14 ? "helmet1" : "helmet2");
			Assert.Same (o.helmetTextures[tex], m.mainTexture);
			Assert.Equal ((Color)o.basicHelmetColors[color], m.color);
		}
	}

	/// Preview shows the matched outfit.
	[Fact]
	public void previewShowsMatched () {
		LoadSelections o = menu ("1,0,0,0,0,0,7,10,16,2,3");
		// matchSelections records the saved outfit before the master fields are changed below, so
		// the preview has something to fall back to.
		o.matchSelections ();
		GameMaster m = master;
		m.currentSkinID = 13;
		m.currentTopID = m.currentHelmetID = m.currentShoeID = 0;
		// A pants ID of -1 together with the other changed IDs is undone by loadPreviewSelections;
		// the asserts still expect the saved skin colour, pants, wear and shoe colour.
		m.currentPantsID = -1;
		o.loadSelections ();
		o.loadPreviewSelections ();
		Assert.Equal ((Color)o.scooterBSColors[4], mat ("body").color);
		Assert.True (find<Renderer> ("pants1").enabled);
		Assert.Equal ("010101", shown (wear));
		Assert.Equal ((Color)o.basicShoeColors[3], mat ("shoes1").color);
	}

	/// <summary>
	/// Builds an item button bound to the selection screen. The Image added here is the one whose
	/// colour the button sets from the owned state.
	/// </summary>
	static Image item (GameObject s, int id, string type) {
		ItemButton b = Scenes.add<ItemButton> ("Item");
		b.selectScreenObj = s; b.itemId = id; b.itemType = type; b.ownedColor = Color.white;
		return b.gameObject.AddComponent<Image> ();
	}

	/// A purchase while hidden shows on reopening.
	[Fact]
	public void itemButtonColours () {
		GameObject s = Scenes.add<SelectionScreen> ("Select").gameObject;
		// Only helmet 3 is marked as bought; top 0 shows opaque anyway, while top 3 starts at
		// alpha 0.
		PlayerPrefs.SetInt ("helmet_3", 1);
		Image[] im = {item (s, 0, "top"), item (s, 3, "helmet"), item (s, 3, "top")};
		Host.step ();
		Assert.Equal (new[] {1f, 1f, 0f}, im.Select (i => i.color.a));
		// The purchase is made while the button is inactive, so the colour can only change when
		// the button is enabled again.
		im[2].gameObject.SetActive (false);
		PlayerPrefs.SetInt ("top_3", 1);
		im[2].gameObject.SetActive (true);
		Assert.Equal (Color.white, im[2].color);
	}

	[Fact]
	public void categoryShowsItsPanel () {
		GameObject[] p = new GameObject[3];
		for (int i = 0; i < 3; i++) p[i] = Scenes.add<RectTransform> ("Panel").gameObject;
		// The chosen panel starts hidden and the others visible, so the assert proves the button
		// swaps them.
		p[1].SetActive (false);
		ScrollRect box = Scenes.add<ScrollRect> ("Box");
		ItemCategoryButton c = Scenes.add<ItemCategoryButton> ("Cat");
		AudioSource a = c.gameObject.AddComponent<AudioSource> ();
		c.allPanels = p; c.curPanel = p[1]; c.scrollBox = box.gameObject; c.clickSound = new AudioClip ("c");
		Host.step ();
		c.buttonPress ();
		Assert.Equal (new[] {false, true, false}, p.Select (x => x.activeSelf));
		// The scroll box is pointed at the chosen panel's RectTransform, so scrolling moves the
		// shown panel.
		Assert.Same (p[1].GetComponent<RectTransform> (), box.content);
		Assert.Same (c.clickSound, a.played[0]);
	}

	/// Kinds: 0 LevelButton, 1 AreaButton, 2 bonus AreaButton.
	[Theory]
	[InlineData (3, 3, 0, 0, true)]
	[InlineData (3, 4, 0, 0, false)]
	[InlineData (24, 25, 1, 1, false)]
	[InlineData (25, 25, 1, 0, true)]
	[InlineData (1, 73, 2, 0, false)]
	[InlineData (1, 73, 2, 1, true)]
	public void levelLocks (int unlocked, int level, int kind, int balance, bool open) {
		// A LevelButton opens when unlockedLevel reaches levelNumber (3 vs 3 opens, 3 vs 4 stays
		// locked). A plain AreaButton compares against levelUnlock the same way and ignores the
		// store balance (24 vs 25 stays locked even with a balance of 1).
		Scenes.add<GameMaster> ("GameMaster").unlockedLevel = unlocked;
		// Bonus area buttons open only when the player owns the "bonuslevel" good: level 73 opens
		// with a balance of 1 even though only level 1 is unlocked.
		StoreInventory.GiveItem ("bonuslevel", balance);
		Animator an = Scenes.add<Animator> ("B");
		GameObject b = an.gameObject, lk = Scenes.make ("Lock", null, "Untagged", open);
		// The lock, the animator and interactable start opposite to the expected result, so each
		// assert proves the button changed them.
		an.enabled = !open;
		if (kind > 0) {
			AreaButton ab = b.AddComponent<AreaButton> ();
			ab.lockObj = lk; ab.levelUnlock = level; ab.bonusLevel = kind > 1;
		} else {
			LevelButton lb = b.AddComponent<LevelButton> ();
			lb.lockObj = lk; lb.levelNumber = level;
		}
		b.AddComponent<Button> ().interactable = !open;
		Host.step ();
		Assert.Equal (open, b.GetComponent<Button> ().interactable);
		Assert.Equal (!open, lk.activeSelf);
		// Only LevelButton rows check the animator; the area rows leave it as it was set.
		if (kind < 1) Assert.Equal (open, an.enabled);
	}
}
