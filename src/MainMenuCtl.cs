/*
 * Drives the main menu. On start it hides the hero and waits for the in-app store to be ready; it
 * then merges saved progress, shows the hero and reloads the player's selections. Every panel
 * button routes through hideAllPanels, which plays a click and switches all four panels off. The
 * caller then shows one panel and gives keyboard or gamepad focus to its first button. The sound
 * setting lives in the shared GameMaster's soundOn flag, which this class reads each frame and
 * flips on request.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;



public class MainMenuCtl : MonoBehaviour {

	public GameMaster gameMaster;
	public GameObject heroObj;
	public GameObject eSystem;
	public GameObject panelMain, panelCredits, panelExit, panelOptions;
	public GameObject buttonSound;
	public GameObject buttonOptionsSound, buttonMainPlay, buttonExitYes, buttonCreditsMenu;

	/// <summary>
	/// This is assigned in Start, so the button handlers depend on Start having run.
	/// </summary>
	private AudioSource audioM;
	public AudioClip clickGoodSound;
	public AudioClip clickBadSound;

	// Use this for initialization
	void Start () 
	
	{
		audioM = gameObject.GetComponent<AudioSource> ();
		gameMaster = GameObject.Find ("GameMaster").GetComponent<GameMaster> ();
		gameMaster.restartLevel = false;
		heroObj.SetActive(false);
		// The handler is subscribed before the check below, so a store that finishes later still
		// calls back. If the store is already initialized, the handler is called directly instead.
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;

		// in case SoomlaStore wasn't already initialized, then we'll initialize it here.
		if (Soomla.Store.SoomlaStore.Initialized == false) {
			gameMaster.startStoreSystem ();
		} else {
			onSoomlaStoreInitialized();
		}


	
	}
	
	// Update is called once per frame
	void Update () 
	
	{
		// Rewriting the label every frame keeps it in step with soundOn even when other code
		// changes the flag.
		if (gameMaster.soundOn == true) {
			buttonSound.GetComponent<LocalizedText>().keyValue = "OPTIONS_SOUNDON";
			buttonSound.GetComponent<LocalizedText>().forceUpdate ();
		} else {
			buttonSound.GetComponent<LocalizedText>().keyValue = "OPTIONS_SOUNDOFF";
			buttonSound.GetComponent<LocalizedText>().forceUpdate ();
		}
	}

	public void onSoomlaStoreInitialized() {
		// Local save data is merged first. With a signed-in social user, a cloud load is then
		// requested; otherwise the local file is merged a second time.
		gameMaster.MergeWith (GameMaster.LoadFromDisk ());
		if( Social.localUser.authenticated ) {
			// trigger the loading of our save file from google play backend.
			gameMaster.GetComponent<SaveGame> ().autoLoadFromCloud ();
		} else {
			gameMaster.MergeWith (GameMaster.LoadFromDisk ());
		}
		// The hero is activated only after progress has been merged, and loadSelections runs once
		// the hero is active.
		heroObj.SetActive(true);
		GameObject.Find ("GameMaster").GetComponent<LoadSelections> ().loadSelections ();
	}

	public void deleteSave()
	{
		// This removes every PlayerPrefs key, not only the progress keys.
		PlayerPrefs.DeleteAll ();
	}


	public void creditsButton()
	{
		hideAllPanels ();
		panelCredits.SetActive (true);
		eSystem.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject (buttonCreditsMenu);
	}

	public void showMainMenu()
	{
		hideAllPanels ();
		panelMain.SetActive (true);
		eSystem.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject (buttonMainPlay);
	}

	public void showExitMenu()
	{
		hideAllPanels ();
		panelExit.SetActive (true);
		eSystem.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject (buttonExitYes);
	}

	public void showOptionsMenu()
	{
		hideAllPanels ();
		panelOptions.SetActive (true);
		eSystem.GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject (buttonOptionsSound);
	}

	/// <summary>
	/// Every show method calls this, so each panel switch plays clickBadSound.
	/// </summary>
	public void hideAllPanels()
	{
		audioM.PlayOneShot (clickBadSound);
		panelCredits.SetActive (false);
		panelExit.SetActive (false);
		panelMain.SetActive (false);
		panelOptions.SetActive (false);
	}

	public void buttonSoundSwitch ()
	{
		// AudioListener.pause silences every audio source globally. The confirmation click is
		// played only after unpausing, so it can be heard.
		if (gameMaster.soundOn == true) 
		{
			AudioListener.pause = true;
			buttonSound.GetComponent<LocalizedText>().keyValue = "OPTIONS_SOUNDOFF";
			buttonSound.GetComponent<LocalizedText>().forceUpdate ();
			gameMaster.soundOn = false;
		} else 
		{
			AudioListener.pause = false;
			buttonSound.GetComponent<LocalizedText>().keyValue = "OPTIONS_SOUNDON";
			buttonSound.GetComponent<LocalizedText>().forceUpdate ();
			audioM.PlayOneShot (clickGoodSound);
			gameMaster.soundOn = true;
		}
	}

	public void exitGame()
	{
		audioM.PlayOneShot (clickBadSound);
		Application.Quit ();
	}

	public void loadSelectionScreen()
	{
		audioM.PlayOneShot (clickGoodSound);
		// Loads the scene at build index 2.
		Application.LoadLevel (2);
	}

	public void inviteFriends ()
	{
		gameMaster.GetComponent<SharingMaster> ().ShareURLOnFB ();
	}

	public void shareURLTwitter ()
	{
		gameMaster.GetComponent<SharingMaster> ().ShareURLOnTwitter ();
	}

	public void shareURLEmail ()
	{
		gameMaster.GetComponent<SharingMaster> ().ShareURLOnEmail ();
	}

	public void shareWithFriend ()
	{
		gameMaster.GetComponent<SharingMaster> ().shareWithFriend ();
	}

	public void langSwitch(string  code)
	{
		// After switching the language, scene index 1 is reloaded.
		Language.SwitchLanguage (code);
		Application.LoadLevel (1);

	}

	public void unlockAllLevels ()
	{
		gameMaster.unlockedLevel = 73;
	}
}
