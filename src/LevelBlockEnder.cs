using UnityEngine;

public class LevelBlockEnder : MonoBehaviour {

	public Transform objectPool;
	public StreeSpawner levelSpawner;

	public MainLevelCtl levelController;
	private int passBlockScoreValue = 1;

	// Use this for initialization
	void Start () {
		levelSpawner = GameObject.Find("LevelSpawner").GetComponent<StreeSpawner>();
		levelController = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Apaga el gameobject de block del suelo que haya llegado al final, es decir los que tengan el body collider END
	void OnTriggerEnter(Collider other) {
		// Each road block reaching this trigger is turned off for reuse by the pools and adds 1
		// to score, so score counts the blocks passed.
		if (other.gameObject.tag == "levelBlock") {
			other.gameObject.SetActive (false);
			levelController.score += passBlockScoreValue;
		}

		if (other.gameObject.tag == "initLevelBlock") {
		}
	}
}
