/*
 * Animates score counters in valueObjs, counting each up from a stored start value to the given
 * value. Each step plays a tick and updates the Text, then a finish sound plays and the Animator's
 * finishTally is set. Index 3 is treated differently: a positive value ends in red with the bad
 * sound, and zero is shown in lime.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TallyValue : MonoBehaviour
{
	public AudioClip tallySound;
	public AudioClip tallyFinishedSound;
	public AudioClip tallyFinishedBadSound;
	public AudioSource audioS;
	public GameObject[] valueObjs;
	/// <summary>
	/// Holds four entries, starting at 0 and only ever incremented, so valueObjs and values need at
	/// most four entries. A second tally counts up from the earlier totals.
	/// </summary>
	int[] startValues = new int[4];
	// Use this for initialization
	void Start ()
	{
		audioS = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void tallyScores(int[] values){

		StartCoroutine("tallyScore", values);
	}
	// Coroutines -------------------
	IEnumerator tallyScore(int[] values)
	{
		for(var i = 0; i < valueObjs.Length; i++){
			if(startValues[i] != values[i])
			{
				// Each step waits 0.025 s, so counting from 0 to 200 takes about 5 seconds.
				while(startValues[i] < values[i])
				{
					startValues[i]++;
					audioS.PlayOneShot(tallySound);
					valueObjs[i].GetComponent<Text>().text = startValues[i].ToString ();
					yield return new WaitForSeconds(0.025f);
				}
				if(i == 3 && values[i] > 0)
				{
					audioS.PlayOneShot(tallyFinishedBadSound);
					valueObjs[i].GetComponent<Text> ().text = "<color=red><b>"+startValues[i] + "</b></color>";
				}
				else if(i != 3 || values[i] != 0){
					audioS.PlayOneShot(tallyFinishedSound);
				}
				valueObjs[i].GetComponent<Animator>().SetBool ("finishTally", true);

				yield return new WaitForSeconds(0.5f);
			}
			// This runs even when no counting happened, so a zero at index 3 is always shown in
			// lime.
			if(i == 3 && values[i] == 0)
			{
				audioS.PlayOneShot(tallyFinishedSound);
				valueObjs[i].GetComponent<Text> ().text = "<color=lime><b>"+values[i] + "</b></color>";
			}

		}
	}
}
