/*
 * Settles a three-button prize roll. Each frame it checks whether all three PrizeButtons have
 * stopped cycling, and it scores the result once. If all three show the same positive value, that
 * many bucks go to the level, to GameMaster's lifetime total and to the store currency. The tally
 * is then refreshed and a celebration plays; any other result plays a lose sound. In both cases
 * the continue button appears, and buttonContinue swaps the mini game for the game-over panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class MiniGame : MonoBehaviour {

	public ParticleSystem cashPS;
	private GameMaster gameMaster;
	public MainLevelCtl levelController;
	public GameObject gameOverPanel;
	public GameObject miniGamePanel;
	public GameObject finishCam;
	public GameObject button1;
	public GameObject button2;
	public GameObject button3;
	public GameObject buttonContinueGO;
	/// <summary>
	/// This latch limits computeResults to one call. Nothing in this class clears it again.
	/// </summary>
	public bool gameFinish;

	private AudioSource audioM;
	public AudioClip clapSound;
	public AudioClip celebrateSound;
	public AudioClip loseSound;
	public AudioClip buttonSound;

	// Use this for initialization
	void Start () {
		gameMaster = GameObject.Find ("GameMaster").GetComponent<GameMaster>();
		levelController = GameObject.Find ("ControlsCanvas").GetComponent<MainLevelCtl> ();
		audioM = gameObject.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {


		if ((gameFinish == false) && (button1.GetComponent<PrizeButton>().cycling == false)  && (button2.GetComponent<PrizeButton>().cycling == false)  && (button3.GetComponent<PrizeButton>().cycling == false)) {
			computeResults();
			gameFinish = true;
		}

	
	}

	void computeResults() {

		int value1 = button1.GetComponent<PrizeButton>().value;
		int value2 = button2.GetComponent<PrizeButton>().value;
		int value3 = button3.GetComponent<PrizeButton>().value;

		// For example, 5, 5, 5 pays 5 bucks, while 5, 5, 3 or 0, 0, 0 pays nothing.
		if (((value1 == value2) && (value1 == value3)) && ((value2 == value3) && (value1 > 0))) {
			levelController.bucks += value1;
			gameMaster.totalBucksEarned += value1;
			Soomla.Store.StoreInventory.GiveItem ("currency_bucks", value1);
			// The tally order is score, bucks, pizzas delivered, then passScore minus
			// pizzasDelivered.
			levelController.GetComponent<TallyValue>().tallyScores(new int[] {levelController.score, levelController.bucks, levelController.pizzasDelivered, (levelController.passScore - levelController.pizzasDelivered)});
			cashPS.enableEmission = true;
			buttonContinueGO.SetActive(true);
			audioM.PlayOneShot (clapSound);
			audioM.PlayOneShot (celebrateSound);
		} else {
			audioM.PlayOneShot (loseSound);
			buttonContinueGO.SetActive(true);
		}

	}

	public void buttonContinue ()
	{
		finishCam.GetComponent<Camera> ().enabled = true;
		audioM.PlayOneShot (buttonSound);
		gameOverPanel.SetActive(true);
		miniGamePanel.SetActive (false);
		levelController.bonusPromptPanel.SetActive(false);
	}


}
