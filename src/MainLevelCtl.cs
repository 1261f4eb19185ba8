using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

/// <summary>
/// Runs the main level scene on "ControlsCanvas": the level select and intro tour, the level
/// table, the street built ahead of the hero, and the end of a level with its tally, rewards,
/// reports and saved progress.
/// </summary>
public class MainLevelCtl : MonoBehaviour {

	public int score;
	public int bucks;
	public int pizzasDelivered;
	public int passScore;
	public bool gameOver;
	public bool highScoreSet;
	public bool levelStarted;
	public float levelTime;
	/// <summary>
	/// The next blocks are built once the hero is this close to the last one.
	/// </summary>
	public float streamDistance = 30f;

	public GameObject levelSelectPanel, bonusPromptPanel, gameOverPanel, pausePanel;
	public GameObject scoreText, bucksText, pizzasText, finishText, announceText;
	public Transform hero;
	public Timer timer;
	public IntroCamera introCamera;

	GameMaster gameMaster;
	StreeSpawner streetSpawner;
	int finishType;
	int[,] levelArray;

	void Awake () {
		gameMaster = GameObject.Find ("GameMaster").GetComponent<GameMaster> ();
	}

	void Start () {
		streetSpawner = GameObject.Find ("LevelSpawner").GetComponent<StreeSpawner> ();
		gameMaster.GetComponent<ObjectPool> ().disableObjects ();
		if (gameMaster.restartLevel) {
			beginLevel ();
		} else {
			levelSelectPanel.SetActive (true);
			introCamera.startIntroScene ();
		}
	}

	void Update () {
		if (levelStarted && !gameOver && hero.position.z > streetSpawner.previousBlock.transform.position.z - streamDistance) {
			streetSpawner.loadLevelContent ();
		}
	}

	public int getCurrentLevel () {
		return gameMaster.currentLevel;
	}

	public int getCurrentWeather () {
		return getLevelArray () [getCurrentLevel (), 9];
	}

	/// <summary>
	/// Row = level: 1–24 suburbs, 25–48 city, 49–72 farm, 73 the bonus level. Columns: 0 deliveries,
	/// 1 seconds, 2 houses to build, 3 area, 4–5 block index range, 6 road count cap, 7–8 road
	/// index range, 9 weather (1 sunny, 2 night). The indexes fit pools built from at least four
	/// block prefabs per area, two residential and three farm road prefabs.
	/// </summary>
	public int[,] getLevelArray () {
		if (levelArray == null) {
			levelArray = new int[74, 10];
			for (int level = 1; level <= 73; level++) {
				int stage = (level - 1) % 24;
				int area = level == 73 ? 4 : (level - 1) / 24 + 1;
				int deliveries = level == 73 ? 50 : 3 + stage / 3;
				int[] row = {deliveries, level == 73 ? 300 : 60 + stage, deliveries + 2 + stage / 4, area, 0, 8,
					1 + stage / 12, 0, area <= 2 ? 12 : 6, stage >= 16 ? 2 : 1};
				for (int column = 0; column < 10; column++) {
					levelArray[level, column] = row[column];
				}
			}
		}
		return levelArray;
	}

	/// <summary>
	/// The level buttons' handler: the chosen level starts from a fresh load of this scene, as on
	/// a retry, so that every script reads it in its Start.
	/// </summary>
	public void startLevel (int level) {
		gameMaster.currentLevel = level;
		retryLevel ();
	}

	void beginLevel () {
		int level = getCurrentLevel ();
		levelSelectPanel.SetActive (false);
		introCamera.stopIntroScene ();
		passScore = getLevelArray () [level, 0];
		levelTime = getLevelArray () [level, 1];
		levelStarted = true;
		streetSpawner.loadSettings ();
		streetSpawner.startPizzaPickups ();
		timer.startTimer (levelTime);
		updateScore ();
	}

	public void updateScore () {
		scoreText.GetComponent<Text> ().text = score.ToString ();
		bucksText.GetComponent<Text> ().text = bucks.ToString ();
		pizzasText.GetComponent<Text> ().text = pizzasDelivered + "/" + passScore;
	}

	public void blowScoreText () {
		announceText.GetComponent<Animator> ().SetBool ("newHighScore", true);
		streetSpawner.spawnHighScoreObj ();
	}

	/// <summary>
	/// 1 crashed, 2 time up, 3 busted.
	/// </summary>
	public void setFinishType (int type) {
		finishType = type;
	}

	/// <summary>
	/// Runs once. A level is passed when time ran out with enough deliveries; every eighth level
	/// passed wins a medal and goes to the award scene.
	/// </summary>
	public void endGame () {
		if (gameOver) {
			return;
		}
		gameOver = true;
		streetSpawner.stopPizzaPickups ();
		timer.StopCoroutine ("timer");

		int level = getCurrentLevel ();
		bool passed = finishType == 2 && pizzasDelivered >= passScore;
		bool medalWon = passed && level % 8 == 0;
		if (score > gameMaster.highScore) {
			gameMaster.highScore = score;
		}
		gameMaster.totalBucksEarned += bucks;
		StoreInventory.GiveItem ("currency_bucks", bucks);

		AchievementTracker tracker = GetComponent<AchievementTracker> ();
		if (passed && level >= gameMaster.unlockedLevel && level < 73) {
			gameMaster.unlockedLevel = level + 1;
			tracker.sendEventUnlockLevel ();
		}
		if (medalWon) {
			gameMaster.medalColorWon = (level / 8 - 1) % 3 + 1;
		}
		tracker.sendScores ();
		tracker.sendAchievements ();
		if (passed) {
			tracker.sendMedalAchievements ();
		}
		tracker.sendEventDeliverPizza (pizzasDelivered);
		gameMaster.SaveToDisk ();

		finishText.GetComponent<LocalizedText> ().keyValue = "FINISH_" + finishType;
		finishText.GetComponent<LocalizedText> ().forceUpdate ();
		GetComponent<TallyValue> ().tallyScores (new int[] {score, bucks, pizzasDelivered, (passScore - pizzasDelivered)});
		if (medalWon) {
			Application.LoadLevel (4);
		} else if (passed) {
			bonusPromptPanel.SetActive (true);
		} else {
			gameOverPanel.SetActive (true);
		}
	}

	public void retryLevel () {
		gameMaster.restartLevel = true;
		Application.LoadLevel (3);
	}

	/// <summary>
	/// The game-over and pause panels' way back to the main menu, with the clock running again.
	/// </summary>
	public void goToMainMenu () {
		Time.timeScale = 1;
		Application.LoadLevel (1);
	}

	public void pauseGame () {
		pausePanel.GetComponent<Animator> ().SetBool ("open", true);
	}

	public void resumeGame () {
		pausePanel.GetComponent<Animator> ().SetBool ("close", true);
		Time.timeScale = 1;
	}
}
