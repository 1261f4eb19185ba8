/*
 * Shows the player's chosen outfit, scooter paint and upgrade parts on the rider and scooter
 * models in the scene. It does this by switching renderers on or off and setting material textures
 * and tints. loadSelections reads the IDs and upgrade levels live from the GameMaster.
 * matchSelections copies the five cosmetic IDs into the prev fields, and loadPreviewSelections
 * draws from that copy while still taking upgrade levels from the GameMaster. Both load methods
 * look up the scene objects again by name, hide every part that can be swapped, and then show only
 * the parts the IDs choose.
 */
using UnityEngine;

public class LoadSelections : MonoBehaviour {
	/// <summary>
	/// Source of the current cosmetic IDs and the upgrade levels. Start overwrites it, so any value
	/// set in the Inspector is replaced.
	/// </summary>
	public GameMaster gameMaster;
	public GameObject rootObj;
	public GameObject top1;
	public GameObject top2;
	public GameObject helmet1;
	public GameObject helmet2;
	public GameObject scooter;
	public GameObject pants1;
	/// <summary>
	/// Filled by the load methods with six slots. Slot 0 is only ever hidden, and slots 1 to 5 are
	/// shown at speed levels 1, 3, 5, 7 and 9.
	/// </summary>
	public GameObject[] engineUpgrades;
	/// <summary>
	/// Seven slots. Slots 0 and 1 are shown together from battery level 1, and slots 2 to 6 at
	/// levels 3, 5, 7, 9 and 10.
	/// </summary>
	public GameObject[] batteryUpgrades;
	public GameObject head1;
	public GameObject head2;
	public GameObject shoe1;


	public Texture[] topTextures;
	public Texture[] helmetTextures;
	public Texture[] paintJobs;
	public Texture[] pantsTextures;
	public Texture[] shirtTextures;
	public Texture[] shoeTextures;


	/// <summary>
	/// Indexed directly by the shoe ID, so it needs an entry for every shoe ID that is not
	/// negative.
	/// </summary>
	public Color32[] basicShoeColors;
	/// <summary>
	/// Indexed by helmet ID minus 4 or minus 14, so IDs 4 to 23 need indices 0 to 9.
	/// </summary>
	public Color32[] basicHelmetColors;
	/// <summary>
	/// Indexed directly by top IDs 0 to 9.
	/// </summary>
	public Color32[] basicShirtColors;
	/// <summary>
	/// Indexed by skin ID minus 3 for skins 3 to 12, which is ten entries.
	/// </summary>
	public Color32[] scooterBSColors;
	/// <summary>
	/// Indexed by skin ID minus 13 for skins 13 and 14.
	/// </summary>
	public Color32[] scooterPSColors;

	/// <summary>
	/// Snapshot written only by matchSelections and read by loadPreviewSelections. Until
	/// matchSelections runs, these keep their serialized values.
	/// </summary>
	public int prevCurrentHelmetID;
	public int prevCurrentTopID;
	public int prevCurrentSkinID;
	public int prevCurrentPantsID;
	public int prevCurrentShoeID;

	void awake() {
	}
	// Use this for initialization
	void Start () {
		// Requires a GameMaster on this same GameObject. Both load methods read gameMaster and
		// throw a NullReferenceException if it is null.
		gameMaster = GetComponent<GameMaster> ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Finds the parts, hides them all, shows engine and battery parts by upgrade level, paints the
	/// scooter, and then dresses the rider from the live GameMaster IDs. Because every part is
	/// hidden first, calling it again fully replaces the earlier result.
	/// </summary>
	public void loadSelections(){
		Debug.Log ("Loading Selections!!!!!!!!");
		// GameObject.Find returns null for a missing or inactive object, and the GetComponent
		// calls below would then throw.
		head1 = GameObject.Find ("head1");
		head2 = GameObject.Find ("head2");
		helmet1 = GameObject.Find ("helmet1");
		helmet2 = GameObject.Find ("helmet2");
		top1 = GameObject.Find ("top1");
		top2 = GameObject.Find ("top2");
		scooter = GameObject.Find ("scooter");
		pants1 = GameObject.Find ("pants1");
		shoe1 = GameObject.Find ("shoes1");

		engineUpgrades = new GameObject[]{GameObject.Find ("EngineUpgrade1"),GameObject.Find ("EngineUpgrade1"),
										GameObject.Find ("EngineUpgrade2"),GameObject.Find ("EngineUpgrade3"),
										GameObject.Find ("EngineUpgrade4"),GameObject.Find ("EngineUpgrade005")};
		batteryUpgrades = new GameObject[]{GameObject.Find("batteryHolder"), GameObject.Find ("battery1"),
										GameObject.Find ("battery2"), GameObject.Find("battery3"), GameObject.Find("battery4"),
										GameObject.Find("battery5"), GameObject.Find("battery6")};

		// Hiding everything first means each branch below only has to switch on the single variant
		// it picks.
		top1.GetComponent<SkinnedMeshRenderer> ().enabled = false;
		top2.GetComponent<SkinnedMeshRenderer> ().enabled = false;
		helmet1.GetComponent<MeshRenderer> ().enabled = false;
		helmet2.GetComponent<MeshRenderer> ().enabled = false;
		head1.GetComponent<SkinnedMeshRenderer> ().enabled = false;
		head2.GetComponent<SkinnedMeshRenderer> ().enabled = false;
		shoe1.GetComponent<SkinnedMeshRenderer> ().enabled = false;
		pants1.GetComponent<SkinnedMeshRenderer> ().enabled = false;



		foreach (GameObject engine in engineUpgrades) {
			engine.GetComponent<MeshRenderer>().enabled = false;
		}

		// The checks add up. For example, upgradeSpeed 6 passes the checks at 1, 3 and 5, so slots
		// 1, 2 and 3 are shown.
		if(gameMaster.upgradeSpeed >= 1){
			engineUpgrades[1].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeSpeed >= 3){
			engineUpgrades[2].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeSpeed >= 5){
			engineUpgrades[3].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeSpeed >= 7){
			engineUpgrades[4].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeSpeed >= 9){
			engineUpgrades[5].GetComponent<MeshRenderer>().enabled = true;
		}

		foreach (GameObject battery in batteryUpgrades) {
			battery.GetComponent<MeshRenderer>().enabled = false;
		}

		// For example, upgradeBattery 7 shows slots 0 to 4. Level 0 leaves the holder and every
		// battery hidden.
		if(gameMaster.upgradeBattery >= 1){
			batteryUpgrades[0].GetComponent<MeshRenderer>().enabled = true;
			batteryUpgrades[1].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeBattery >= 3){
			batteryUpgrades[2].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeBattery >= 5){
			batteryUpgrades[3].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeBattery >= 7){
			batteryUpgrades[4].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeBattery >= 9){
			batteryUpgrades[5].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeBattery >= 10){
			batteryUpgrades[6].GetComponent<MeshRenderer>().enabled = true;
		}

		// GetComponentsInChildren includes the scooter's own renderer. Renderers whose names start
		// with hel, Eng, Bag, bat or tri keep their own material. Every name checked must be at
		// least three characters long, because Substring(0,3) throws otherwise.
		foreach(MeshRenderer meshRenderer in scooter.GetComponentsInChildren<MeshRenderer>()) {
			if(meshRenderer.gameObject.name.Substring(0,3) != "hel" && meshRenderer.gameObject.name.Substring(0,3) != "Eng" && meshRenderer.gameObject.name.Substring(0,3) != "Bag" &&
				meshRenderer.gameObject.name.Substring(0,3) != "bat" && meshRenderer.gameObject.name.Substring(0,3) != "tri"){
			// Skins 0 to 2 each have their own paint texture with a white tint. Skins 3 to 12
			// share paintJobs[3], so skin 7 is tinted scooterBSColors[4]. Skins 13 and 14 share
			// paintJobs[4], so skin 14 is tinted scooterPSColors[1]. Any other skin ID leaves the
			// materials as they are.
			if(gameMaster.currentSkinID >= 0 && gameMaster.currentSkinID <= 2){
				meshRenderer.material.mainTexture = paintJobs [gameMaster.currentSkinID];
				meshRenderer.material.color = Color.white;
			}
			else if(gameMaster.currentSkinID >= 3 && gameMaster.currentSkinID <= 12){
				meshRenderer.material.mainTexture = paintJobs [3];
				meshRenderer.material.color = scooterBSColors [gameMaster.currentSkinID-3];
			}
			else if(gameMaster.currentSkinID >= 13 && gameMaster.currentSkinID <= 14){
				meshRenderer.material.mainTexture = paintJobs [4];
				meshRenderer.material.color = scooterPSColors [gameMaster.currentSkinID-13];
			}
			}
		}

		// Tops 0 to 9 share one shirt texture and differ only by tint. Tops 10 and 11 switch to
		// the top2 mesh with their own textures and set no tint. Any other ID takes the top1 path
		// and indexes basicShirtColors with the ID unchanged.
		if (gameMaster.currentTopID >= 0 && gameMaster.currentTopID <= 9) {
			top1.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			top1.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = topTextures [0];
			top1.GetComponent<SkinnedMeshRenderer>().material.color = basicShirtColors[gameMaster.currentTopID];
		} else if (gameMaster.currentTopID == 10) {
			top2.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			top2.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = topTextures [1];
		} else if (gameMaster.currentTopID == 11) {
			top2.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			top2.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = topTextures [2];
		} else {
			top1.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			top1.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = topTextures [0];
			top1.GetComponent<SkinnedMeshRenderer>().material.color = basicShirtColors[gameMaster.currentTopID];
		}



		// Helmet 0 shows the bare head1 and no helmet. Every helmet branch shows head2 instead.
		// IDs above 23 or below 0 leave both heads hidden.
		if (gameMaster.currentHelmetID == 0) {
			head1.GetComponent<SkinnedMeshRenderer>().enabled = true;
		}else if(gameMaster.currentHelmetID >=1 && gameMaster.currentHelmetID <=3){
			helmet1.GetComponent<MeshRenderer>().material.color = basicHelmetColors[0];
			head2.GetComponent<SkinnedMeshRenderer>().enabled = true;
			helmet1.GetComponent<MeshRenderer>().enabled = true;
			helmet1.GetComponent<MeshRenderer> ().material.mainTexture = helmetTextures [gameMaster.currentHelmetID];
			helmet1.GetComponent<MeshRenderer>().material.color = basicHelmetColors[0];
		}else if(gameMaster.currentHelmetID >=4 && gameMaster.currentHelmetID <=13){
			head2.GetComponent<SkinnedMeshRenderer>().enabled = true;
			helmet1.GetComponent<MeshRenderer>().enabled = true;
			helmet1.GetComponent<MeshRenderer> ().material.mainTexture = helmetTextures [4];
			helmet1.GetComponent<MeshRenderer>().material.color = basicHelmetColors[gameMaster.currentHelmetID-4];
		}else if(gameMaster.currentHelmetID >=14 && gameMaster.currentHelmetID <=23){
			head2.GetComponent<SkinnedMeshRenderer>().enabled = true;
			helmet2.GetComponent<MeshRenderer>().enabled = true;
			helmet2.GetComponent<MeshRenderer> ().material.mainTexture = helmetTextures [5];
			helmet2.GetComponent<MeshRenderer>().material.color = basicHelmetColors[gameMaster.currentHelmetID-14];
		}

		// A negative pants ID leaves the pants hidden. Any other ID selects its texture directly,
		// with no tint.
		if (gameMaster.currentPantsID >= 0){
			pants1.GetComponent<SkinnedMeshRenderer>().enabled = true;
			pants1.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = pantsTextures [gameMaster.currentPantsID];
		}

		// All shoes share one texture and differ only by tint. A negative ID leaves them hidden.
		if (gameMaster.currentShoeID >= 0) {
			shoe1.GetComponent<SkinnedMeshRenderer>().enabled = true;
			shoe1.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = shoeTextures [0];
			shoe1.GetComponent<SkinnedMeshRenderer>().material.color = basicShoeColors[gameMaster.currentShoeID];
		}
	}

	/// <summary>
	/// Works like loadSelections, but outfit and paint come from the snapshot taken by
	/// matchSelections, while upgrades still come from gameMaster.
	/// </summary>
	public void loadPreviewSelections(){
		// matchSelections should run first. Upgrade parts still follow the live GameMaster levels,
		// so only the cosmetics come from the snapshot.
		Debug.Log ("Loading Selections!!!!!!!!");
		head1 = GameObject.Find ("head1");
		head2 = GameObject.Find ("head2");
		helmet1 = GameObject.Find ("helmet1");
		helmet2 = GameObject.Find ("helmet2");
		top1 = GameObject.Find ("top1");
		top2 = GameObject.Find ("top2");
		scooter = GameObject.Find ("scooter");
		pants1 = GameObject.Find ("pants1");
		shoe1 = GameObject.Find ("shoes1");

		engineUpgrades = new GameObject[]{GameObject.Find ("EngineUpgrade1"),GameObject.Find ("EngineUpgrade1"),
			GameObject.Find ("EngineUpgrade2"),GameObject.Find ("EngineUpgrade3"),
			GameObject.Find ("EngineUpgrade4"),GameObject.Find ("EngineUpgrade005")};
		batteryUpgrades = new GameObject[]{GameObject.Find("batteryHolder"), GameObject.Find ("battery1"),
			GameObject.Find ("battery2"), GameObject.Find("battery3"), GameObject.Find("battery4"),
			GameObject.Find("battery5"), GameObject.Find("battery6")};

		top1.GetComponent<SkinnedMeshRenderer> ().enabled = false;
		top2.GetComponent<SkinnedMeshRenderer> ().enabled = false;
		helmet1.GetComponent<MeshRenderer> ().enabled = false;
		helmet2.GetComponent<MeshRenderer> ().enabled = false;
		head1.GetComponent<SkinnedMeshRenderer> ().enabled = false;
		head2.GetComponent<SkinnedMeshRenderer> ().enabled = false;
		shoe1.GetComponent<SkinnedMeshRenderer> ().enabled = false;
		pants1.GetComponent<SkinnedMeshRenderer> ().enabled = false;



		foreach (GameObject engine in engineUpgrades) {
			engine.GetComponent<MeshRenderer>().enabled = false;
		}

		if(gameMaster.upgradeSpeed >= 1){
			engineUpgrades[1].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeSpeed >= 3){
			engineUpgrades[2].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeSpeed >= 5){
			engineUpgrades[3].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeSpeed >= 7){
			engineUpgrades[4].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeSpeed >= 9){
			engineUpgrades[5].GetComponent<MeshRenderer>().enabled = true;
		}

		foreach (GameObject battery in batteryUpgrades) {
			battery.GetComponent<MeshRenderer>().enabled = false;
		}

		if(gameMaster.upgradeBattery >= 1){
			batteryUpgrades[0].GetComponent<MeshRenderer>().enabled = true;
			batteryUpgrades[1].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeBattery >= 3){
			batteryUpgrades[2].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeBattery >= 5){
			batteryUpgrades[3].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeBattery >= 7){
			batteryUpgrades[4].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeBattery >= 9){
			batteryUpgrades[5].GetComponent<MeshRenderer>().enabled = true;
		}
		if(gameMaster.upgradeBattery >= 10){
			batteryUpgrades[6].GetComponent<MeshRenderer>().enabled = true;
		}

		foreach(MeshRenderer meshRenderer in scooter.GetComponentsInChildren<MeshRenderer>()) {
			if(meshRenderer.gameObject.name.Substring(0,3) != "hel" && meshRenderer.gameObject.name.Substring(0,3) != "Eng" && meshRenderer.gameObject.name.Substring(0,3) != "Bag" &&
				meshRenderer.gameObject.name.Substring(0,3) != "bat" && meshRenderer.gameObject.name.Substring(0,3) != "tri"){
				// Unlike loadSelections, skins 0 to 2 here are tinted scooterPSColors[0] rather
				// than white.
				if(prevCurrentSkinID >= 0 && prevCurrentSkinID <= 2){
					meshRenderer.material.mainTexture = paintJobs [prevCurrentSkinID];
					meshRenderer.material.color = scooterPSColors [0];
				}
				else if(prevCurrentSkinID >= 3 && prevCurrentSkinID <= 12){
					meshRenderer.material.mainTexture = paintJobs [3];
					meshRenderer.material.color = scooterBSColors [prevCurrentSkinID-3];
				}
				else if(prevCurrentSkinID >= 13 && prevCurrentSkinID <= 14){
					meshRenderer.material.mainTexture = paintJobs [4];
					meshRenderer.material.color = scooterPSColors [prevCurrentSkinID-13];
				}
			}
		}

		if (prevCurrentTopID >= 0 && prevCurrentTopID <= 9) {
			top1.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			top1.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = topTextures [0];
			top1.GetComponent<SkinnedMeshRenderer>().material.color = basicShirtColors[prevCurrentTopID];
		} else if (prevCurrentTopID == 10) {
			top2.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			top2.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = topTextures [1];
		} else if (prevCurrentTopID == 11) {
			top2.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			top2.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = topTextures [2];
		} else {
			top1.GetComponent<SkinnedMeshRenderer> ().enabled = true;
			top1.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = topTextures [0];
			top1.GetComponent<SkinnedMeshRenderer>().material.color = basicShirtColors[prevCurrentTopID];
		}



		// Besides showing head1, this branch also tints helmet1, even though helmet1 stays hidden.
		if (prevCurrentHelmetID == 0) {
			head1.GetComponent<SkinnedMeshRenderer>().enabled = true;
			helmet1.GetComponent<MeshRenderer>().material.color = basicHelmetColors[0];
		}else if(prevCurrentHelmetID >=1 && prevCurrentHelmetID <=3){
			head2.GetComponent<SkinnedMeshRenderer>().enabled = true;
			helmet1.GetComponent<MeshRenderer>().enabled = true;
			helmet1.GetComponent<MeshRenderer> ().material.mainTexture = helmetTextures [prevCurrentHelmetID];
			helmet1.GetComponent<MeshRenderer>().material.color = basicHelmetColors[0];
		}else if(prevCurrentHelmetID >=4 && prevCurrentHelmetID <=13){
			head2.GetComponent<SkinnedMeshRenderer>().enabled = true;
			helmet1.GetComponent<MeshRenderer>().enabled = true;
			helmet1.GetComponent<MeshRenderer> ().material.mainTexture = helmetTextures [4];
			helmet1.GetComponent<MeshRenderer>().material.color = basicHelmetColors[prevCurrentHelmetID-4];
		}else if(prevCurrentHelmetID >=14 && prevCurrentHelmetID <=23){
			head2.GetComponent<SkinnedMeshRenderer>().enabled = true;
			helmet2.GetComponent<MeshRenderer>().enabled = true;
			helmet2.GetComponent<MeshRenderer> ().material.mainTexture = helmetTextures [5];
			helmet2.GetComponent<MeshRenderer>().material.color = basicHelmetColors[prevCurrentHelmetID-14];
		}

		if (prevCurrentPantsID >= 0){
			pants1.GetComponent<SkinnedMeshRenderer>().enabled = true;
			pants1.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = pantsTextures [prevCurrentPantsID];
		}

		if (prevCurrentShoeID >= 0) {
			shoe1.GetComponent<SkinnedMeshRenderer>().enabled = true;
			shoe1.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = shoeTextures [0];
			shoe1.GetComponent<SkinnedMeshRenderer>().material.color = basicShoeColors[prevCurrentShoeID];
		}
	}

	/// <summary>
	/// Takes the snapshot that loadPreviewSelections draws from. Upgrade levels are not copied, and
	/// later changes to the GameMaster IDs do not affect the prev fields until this runs again.
	/// </summary>
	public void matchSelections(){
		prevCurrentTopID = gameMaster.GetComponent<GameMaster> ().currentTopID;
		prevCurrentSkinID = gameMaster.GetComponent<GameMaster> ().currentSkinID;
		prevCurrentPantsID = gameMaster.GetComponent<GameMaster> ().currentPantsID;
		prevCurrentHelmetID = gameMaster.GetComponent<GameMaster> ().currentHelmetID;
		prevCurrentShoeID = gameMaster.GetComponent<GameMaster> ().currentShoeID;
	}




}
