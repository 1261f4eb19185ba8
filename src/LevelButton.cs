/*
 * Sets the button's lock state once at start from GameMaster's unlockedLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {

	private GameMaster gameMaster;
	public GameObject lockObj;
	public int levelNumber = 1;

	// Use this for initialization
	void Start () {
		gameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();

		// Levels above unlockedLevel are locked: with unlockedLevel 3, level 4 is non-interactable
		// and shows its lock, while level 3 stays playable.
		if(levelNumber > gameMaster.unlockedLevel) {
			GetComponent<Button>().interactable = false;
			GetComponent<Animator>().enabled = false;
			lockObj.SetActive(true);
		} else {
			GetComponent<Button>().interactable = true;
			GetComponent<Animator>().enabled = true;
			lockObj.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
