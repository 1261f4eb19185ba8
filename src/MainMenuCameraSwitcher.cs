/*
 * Plays a one-shot camera sequence on the menu. It holds the first view for six seconds, then
 * hands the view from each camera to the next in half-second steps and stops on the seventh.
 */
using UnityEngine;
using System.Collections;

public class MainMenuCameraSwitcher : MonoBehaviour {

	public Camera[] cameras;

	// Use this for initialization
	void Start () {

		// Because the coroutine is started by its name as a string, StopCoroutine("cycleCameras")
		// can stop it. The array must hold at least seven cameras, or the routine throws partway
		// through.
		StartCoroutine("cycleCameras");
		
	
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}

	IEnumerator cycleCameras()
	{
		// The whole sequence lasts 6 + 5 × 0.5 = 8.5 seconds. Each step turns the current camera
		// off before turning the next one on.
		yield return new WaitForSeconds (6f);
		cameras[0].enabled = false;
		cameras[1].enabled = true;
		yield return new WaitForSeconds (0.5f);
		cameras[1].enabled = false;
		cameras[2].enabled = true;
		yield return new WaitForSeconds (0.5f);
		cameras[2].enabled = false;
		cameras[3].enabled = true;
		yield return new WaitForSeconds (0.5f);
		cameras[3].enabled = false;
		cameras[4].enabled = true;
		yield return new WaitForSeconds (0.5f);
		cameras[4].enabled = false;
		cameras[5].enabled = true;
		yield return new WaitForSeconds (0.5f);
		cameras[5].enabled = false;
		cameras[6].enabled = true;
	}

}
