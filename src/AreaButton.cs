/*
 * Locks or unlocks an area button at start by comparing the player's unlocked level with
 * levelUnlock, showing lockObj only while locked.
 */
using UnityEngine;
using Soomla.Store;

public class AreaButton : MonoBehaviour {

	GameMaster gameMaster;
	public GameObject lockObj;
	public int levelUnlock = 0;
	public bool bonusLevel = false;

	void Start () {
		gameMaster = GameObject.Find ("GameMaster").GetComponent<GameMaster>();

		if(gameMaster.unlockedLevel >= levelUnlock) {
			GetComponent<UnityEngine.UI.Button>().interactable = true;
			lockObj.SetActive (false);
		} else {
			GetComponent<UnityEngine.UI.Button>().interactable = false;
			lockObj.SetActive (true);
		}
		
		// A bonus area also opens when the store balance of "bonuslevel" is above zero, even below
		// the level requirement.
		if(bonusLevel) {
			if(StoreInventory.GetItemBalance("bonuslevel") > 0 || gameMaster.unlockedLevel >= levelUnlock) {
				GetComponent<UnityEngine.UI.Button>().interactable = true;
				lockObj.SetActive (false);
			}
		}
	}	
	
	void Update () {
		
	}
}
