/*
 * Runs the medal award scene. Start launches a timed camera sequence, places the hero on the
 * podium spot for the medal colour stored in GameMaster, and sets animation layers so the wave
 * plays first. Each frame Update swaps the login button for the achievement and leaderboard
 * buttons once the player is signed in, and reveals the medal with a sound on the first frame the
 * hero's animation has stopped. The sequence ends by showing the menu panel, whose buttons open
 * social screens or load other scenes by build index.
 */
using UnityEngine;
using System.Collections;

public class AwardLevelCtl : MonoBehaviour {
	public GameMaster gameMaster;
	public GameObject buttonLogin;
	public GameObject buttonAchievement;
	public GameObject buttonLeaderboard;
	public GameObject gameHero;
	public GameObject medal;
	public GameObject subTitleText;

	public GameObject[] standingPositions;
	public Texture2D[] medalTextures;
	public GameObject mainPanel;
	AudioSource audioM;
	public AudioClip clickGoodSound;
	public AudioClip clickBadSound;
	public AudioClip clickBlingSound;
	public GameObject[] cameras;
	bool notShowingCoin = true;
	
	void Start () {
		// StartCoroutine runs the sequence up to its first wait right here, before gameMaster is
		// assigned; that part only enables a camera.
		StartCoroutine("eventSequence");
		gameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();
		audioM = gameObject.GetComponent<AudioSource>();
		
		// Colours 1, 2 and 3 pick standingPositions 0, 1 and 2; any other value leaves the hero
		// where the scene placed it.
		if (gameMaster.medalColorWon == 1) {
			gameHero.transform.position = standingPositions[0].transform.position;
		} else if (gameMaster.medalColorWon == 2) {
			gameHero.transform.position = standingPositions[1].transform.position;
		} else if (gameMaster.medalColorWon == 3) {
			gameHero.transform.position = standingPositions[2].transform.position;
		}
		
		// Idle goes on its own layer with zero weight and every clip is stopped, so the wave and
		// raisemedal clips on layer 1 play without idle mixed in.
		gameHero.GetComponentInChildren<Animation>()["idle"].layer = 2;
		gameHero.GetComponentInChildren<Animation>()["idle"].weight = 0f;			
		gameHero.GetComponentInChildren<Animation>().Stop();
		
		gameHero.GetComponentInChildren<Animation>()["wave"].layer = 1;
		gameHero.GetComponentInChildren<Animation>()["raisemedal"].layer = 1;
				
		gameHero.GetComponentInChildren<Animation>().CrossFade("wave");
		
		GameObject.Find("GameMaster").GetComponent<LoadSelections>().loadSelections();
		switchMedalTexture ();
	}
	
	public void switchMedalTexture () {
		string areaWon = "Suburbia's";
			// Up to level 25 is Suburbia, 26 to 48 Metropolitan, above 48 Countryside; level 40
			// gives "Metropolitan's".
			if(gameMaster.currentLevel > 25 && gameMaster.currentLevel <= 48) {
				areaWon = "Metropolitan's";
			}else if(gameMaster.currentLevel > 48) {
				areaWon = "Countryside's";
			}
		
		// Only the nine multiples of 8 from 8 to 72 set text and texture, using index level / 8 -
		// 1, so level 56 uses medalTextures[6]; other levels leave both unchanged.
		if(gameMaster.currentLevel == 8) {
			subTitleText.GetComponent<UnityEngine.UI.Text>().text = "You won " + areaWon + " bronze medal";
			medal.GetComponent<MeshRenderer>().material.mainTexture = medalTextures[0];
		}else if(gameMaster.currentLevel == 16) {
			subTitleText.GetComponent<UnityEngine.UI.Text>().text = "You won  " + areaWon + " silver medal";
			medal.GetComponent<MeshRenderer>().material.mainTexture = medalTextures[1];
		} else if (gameMaster.currentLevel == 24) {
			subTitleText.GetComponent<UnityEngine.UI.Text>().text = "You won " + areaWon +" gold medal";
			medal.GetComponent<MeshRenderer>().material.mainTexture = medalTextures[2];
		} else if (gameMaster.currentLevel == 32) {
			subTitleText.GetComponent<UnityEngine.UI.Text>().text = "You won " + areaWon +" bronze medal";
			medal.GetComponent<MeshRenderer>().material.mainTexture = medalTextures[3];
		} else if (gameMaster.currentLevel == 40) {
			subTitleText.GetComponent<UnityEngine.UI.Text>().text = "You won " + areaWon +" silver medal";
			medal.GetComponent<MeshRenderer>().material.mainTexture = medalTextures[4];
		} else if (gameMaster.currentLevel == 48) {
			subTitleText.GetComponent<UnityEngine.UI.Text>().text = "You won " + areaWon +" gold medal";
			medal.GetComponent<MeshRenderer>().material.mainTexture = medalTextures[5];
		} else if (gameMaster.currentLevel == 56) {
			subTitleText.GetComponent<UnityEngine.UI.Text>().text = "You won " + areaWon +" bronze medal";
			medal.GetComponent<MeshRenderer>().material.mainTexture = medalTextures[6];
		} else if (gameMaster.currentLevel == 64) {
			subTitleText.GetComponent<UnityEngine.UI.Text>().text = "You won " +areaWon +" silver medal";
			medal.GetComponent<MeshRenderer>().material.mainTexture = medalTextures[7];
		} else if (gameMaster.currentLevel == 72) {
			subTitleText.GetComponent<UnityEngine.UI.Text>().text = "You won " +areaWon +" gold medal";
			medal.GetComponent<MeshRenderer>().material.mainTexture = medalTextures[8];
		}
	}	
	
	void Update () {

		// Polled every frame, so the buttons follow a sign-in whenever it completes.
		if(Social.localUser.authenticated) {
			buttonLogin.SetActive (false);
			buttonAchievement.SetActive (true);
			buttonLeaderboard.SetActive (true);
		} else {
			buttonAchievement.SetActive (false);
			buttonLeaderboard.SetActive (false);
			buttonLogin.SetActive (true);
		}
		
		// notShowingCoin limits the reveal to a single time, on the first frame when the hero's
		// Animation is playing no clip.
		if(!gameHero.GetComponentInChildren<Animation>().isPlaying && notShowingCoin) {
			audioM.PlayOneShot(clickBlingSound);
			medal.transform.parent.gameObject.SetActive(true);
			switchMedalTexture ();
			notShowingCoin = false;
		}
	}

	public void googleLogin () {
		// Authenticate answers asynchronously; on success the login button hides at once and
		// Update then shows the other two buttons.
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				buttonLogin.SetActive (false);
			} else {
				buttonLogin.SetActive (true);
			}
		});
	}

	public void butAchievement () {
		audioM.PlayOneShot(clickGoodSound);
		Social.ShowAchievementsUI();
	}
	
	public void butLeaderboards () {
		audioM.PlayOneShot(clickGoodSound);
		Social.ShowLeaderboardUI();
	}

	public void goToMainMenu () {
		// Time.timeScale persists across scene loads, so it is reset to 1 before scene 1 is
		// loaded.
		Time.timeScale = 1;
		audioM.PlayOneShot(clickGoodSound);	
		Application.LoadLevel(1);
	}
	
	public void goToSelectLevel () {
		audioM.PlayOneShot(clickGoodSound);	
		
		//Simplistic resolution to repeat play after win bug
		gameMaster.restartLevel = false;
		Application.LoadLevel(3);
	}
	
	/// <summary>
	/// Camera 0 shows for 5 s, then camera 1 for 5 s, then camera 2 stays on; 2 s into that shot
	/// the hero raises the medal and 3 s later the menu panel appears, 15 s after Start.
	/// </summary>
	private System.Collections.IEnumerator eventSequence () {
		cameras[0].GetComponent<Camera>().enabled = true;
		yield return new WaitForSeconds(5);
		cameras[0].GetComponent<Camera>().enabled = false;
		
		cameras[1].GetComponent<Camera>().enabled = true;
		yield return new WaitForSeconds(5);
		cameras[1].GetComponent<Camera>().enabled = false;
			
		cameras[2].GetComponent<Camera>().enabled = true;
		yield return new WaitForSeconds(2);
		gameHero.GetComponentInChildren<Animation>().CrossFade("raisemedal");	
		yield return new WaitForSeconds(3);
		mainPanel.SetActive (true);

	}
}
