/*
 * Keeps a title-screen character idling while it turns randomly left or right every two seconds.
 */
using System.Collections;
using UnityEngine;

public class TitleHero : MonoBehaviour
{
	string[] animations = new string[]{"turnright","turnleft"};
	// Use this for initialization
	void Start ()

	{
		// Turn clips sit on a higher layer than idle, so a crossfaded turn takes precedence while
		// it plays.
		GetComponent<Animation>()["idle"].layer = 1;
		GetComponent<Animation>()["turnleft"].layer = 2;
		GetComponent<Animation>()["turnright"].layer = 2;

		GetComponent<Animation>()["idle"].weight = 0.1f;
		GetComponent<Animation>()["turnleft"].weight = 1.0f;
		GetComponent<Animation>()["turnright"].weight = 1.0f;

		// Play random turn animations
		StartCoroutine ("playAnimations");
	} 

	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator playAnimations(){
		// Runs until the coroutine stops with this object's disabling or destruction.
		while (true) {
			GetComponent<Animation>()
									.CrossFade (animations[Random.Range (0, animations.Length)]);
			yield return new WaitForSeconds (2.0f);
		}
	}
}
