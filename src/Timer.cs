/*
 * Counts a level down in whole seconds on a UI text and plays a tick at 10 seconds or less. At
 * zero it reports finish type 2 to MainLevelCtl and ends the game. startTimer sets the time and
 * launches the countdown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	public GameObject timeText;
	public GameObject levelController;
	AudioSource audioM;
	float levelTime = 10f;
	public AudioClip soundTick;
	public AudioClip soundTimeUp;
	// Use this for initialization
	void Start ()
	{
		audioM = gameObject.GetComponent<AudioSource>();
		// Shows the controller's level time until startTimer replaces it.
		timeText.GetComponent<Text>().text = levelController.GetComponent<MainLevelCtl>().levelTime.ToString();
	}

	public void startTimer(float time)
	{
		levelTime = time;
		timeText.GetComponent<Text>().text = levelTime.ToString();
		StartCoroutine ("timer");
	}

	//Coroutines -------
	IEnumerator timer()
	{
		while (levelTime > 0)
		{
			yield return new WaitForSeconds(1);
			// A fractional start such as 10.5 ends at -0.5, which still exits the loop.
			levelTime--;
			timeText.GetComponent<Text>().text = levelTime.ToString();
			// The check follows the decrement, so a start of 15 first ticks when 10 is shown.
			if(levelTime <= 10)
			{
				audioM.PlayOneShot(soundTick);
			}
		}
		levelController.GetComponent<MainLevelCtl>().setFinishType(2);
		levelController.GetComponent<MainLevelCtl>().endGame();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
