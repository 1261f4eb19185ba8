using UnityEngine;

public class LightsOnOff : MonoBehaviour {

	private MainLevelCtl levelController;

	// Use this for initialization
	void Start () {
		levelController = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();

		if(levelController != null) {
			// Weather is read once in Start. A value of 1 turns the lights off, and any other
			// value keeps them on.
			if (levelController.getCurrentWeather() == 1) {	// If Sunny disable lights
				gameObject.SetActive(false);
			} else {
				gameObject.SetActive(true);
			}
		} else {
			gameObject.SetActive(false);	// Turn off on Main Menu
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate () {
	}
}
