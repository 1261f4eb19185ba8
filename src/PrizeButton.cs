/*
 * Shows the prize objects one at a time, switching every 0.05 seconds and storing the shown
 * prize's number in value. buttonPress plays a sound and stops the cycle on the current prize.
 */
using System;
using System.Collections;
using UnityEngine;

public class PrizeButton : MonoBehaviour
{

		public GameObject[] prizes;
		public int value;
		public bool cycling = true;
		private AudioSource audioM;
		public AudioClip buttonSound;

		// Use this for initialization
		void Start ()
		{
				StartCoroutine ("cycleImages");
				audioM = gameObject.GetComponent<AudioSource> ();
		}

		// Update is called once per frame
		void Update ()
		{
		}

		IEnumerator cycleImages ()
		{
				int id = UnityEngine.Random.Range (0, 3);
				while (cycling) {
						foreach (GameObject prize in prizes) {
								prize.SetActive (false);
					
						}
						prizes [id].SetActive (true);
						// Parses the name after its first five characters, so "prize25" gives 25.
						value = int.Parse (prizes [id].name.Remove (0, 5));
						if (id == (prizes.Length - 1)) {
								id = 0;
						} else {
								id++;
						}
						yield return new WaitForSeconds (0.05f);
				}
		}

		public void buttonPress ()
		{
				audioM.PlayOneShot (buttonSound);
				StopCoroutine ("cycleImages");
				cycling = false;
		}
}
