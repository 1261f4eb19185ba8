using UnityEngine;
using Soomla.Store;

/// <summary>
/// The player's progress and choices, on the "GameMaster" object that every scene finds; kept
/// across scene loads. Saved progress is a comma-separated list of the values below.
/// </summary>
public class GameMaster : MonoBehaviour {

	public int unlockedLevel = 1;
	public int currentLevel = 1;
	public int medalColorWon;
	public bool restartLevel;
	public bool soundOn = true;
	public int totalBucksEarned;
	public int highScore;
	public int upgradeSpeed;
	public int upgradeBattery;
	public int upgradePizzaToss;
	public int currentSkinID;
	public int currentTopID;
	public int currentHelmetID;
	public int currentPantsID;
	public int currentShoeID;

	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	public void startStoreSystem () {
		SoomlaStore.Initialize (new SoomlaAssets ());
	}

	public void loadTitleScene () {
		Application.LoadLevel (1);
	}

	public static string LoadFromDisk () {
		return PlayerPrefs.GetString ("progress");
	}

	public void SaveToDisk () {
		PlayerPrefs.SetString ("progress", string.Join (",", new int[] {unlockedLevel, highScore, totalBucksEarned,
			upgradeSpeed, upgradeBattery, upgradePizzaToss, currentSkinID, currentTopID, currentHelmetID, currentPantsID, currentShoeID}));
	}

	/// <summary>
	/// Keeps the higher of each progress value and takes the saved outfit; an empty text changes
	/// nothing.
	/// </summary>
	public void MergeWith (string text) {
		if (string.IsNullOrEmpty (text)) {
			return;
		}
		int[] saved = System.Array.ConvertAll (text.Split (','), int.Parse);
		unlockedLevel = System.Math.Max (unlockedLevel, saved[0]);
		highScore = System.Math.Max (highScore, saved[1]);
		totalBucksEarned = System.Math.Max (totalBucksEarned, saved[2]);
		upgradeSpeed = System.Math.Max (upgradeSpeed, saved[3]);
		upgradeBattery = System.Math.Max (upgradeBattery, saved[4]);
		upgradePizzaToss = System.Math.Max (upgradePizzaToss, saved[5]);
		currentSkinID = saved[6];
		currentTopID = saved[7];
		currentHelmetID = saved[8];
		currentPantsID = saved[9];
		currentShoeID = saved[10];
	}
}
