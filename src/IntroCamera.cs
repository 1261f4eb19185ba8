/*
 * Cycles the SmoothFollow2 camera target on this object through the targets array every three
 * seconds, looping endlessly until stopIntroScene is called.
 */
using UnityEngine;
using System.Collections;

public class IntroCamera : MonoBehaviour {

	public Camera[] cameras;

	private MainLevelCtl mainLevelCtl;
	public GameObject textObstacle;
	public GameObject textPizzas;
	public GameObject textTime;
	public Transform[] targets;

	// Use this for initialization
	void Start () {
		mainLevelCtl = GameObject.Find("ControlsCanvas").GetComponent<MainLevelCtl>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void startIntroScene() {
		StartCoroutine("runIntro");
	}

	public void stopIntroScene() {
		// Stopping by string name works here because startIntroScene starts the coroutine by that
		// same name.
		StopCoroutine("runIntro");
	}

	IEnumerator runIntro() {

		while(true) {
			foreach(Transform tf in targets) {

				gameObject.GetComponent<SmoothFollow2>().curTarget = tf;
				yield return new WaitForSeconds(3.0f);
			}
		}
	}
}
