/*
 * Clears the Animator's newHighScore flag, ending the high-score announcement state.
 */
using UnityEngine;

public class Announce : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
		
	}
	
	public void stopHighScore () {
		GetComponent<Animator>().SetBool("newHighScore", false);
	}
}
