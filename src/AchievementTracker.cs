/*
 * Reports game progress to the social platform as leaderboard scores, unlocked achievements and
 * Google Play Games events. It reads the current run's score, bucks and level from a MainLevelCtl
 * on the same GameObject, and lifetime totals from the GameMaster object found in Start, so
 * reports should come after Start has run. Every call passes an empty callback, so the result of
 * an upload is not acted on.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class AchievementTracker : MonoBehaviour {

	public GameMaster gameMaster;

	void Start () {
		// Looks the GameMaster up by object name; if no object has that name, Find returns null
		// and this line throws.
		gameMaster = GameObject.Find ("GameMaster").GetComponent<GameMaster>();
	}

	void Update () {
	}

	public void sendSupport(){
		// Reporting 100 percent progress unlocks the achievement in one call.
		Social.ReportProgress("ACHIEVEMENT_ID_SUPPORT", 100f, (bool success) => {} );
	}

	public void sendScores () {
		// The run's score comes from MainLevelCtl, while the bucks and level leaderboards use
		// GameMaster's lifetime bucks total and highest unlocked level.
		Social.ReportScore(GetComponent<MainLevelCtl>().score, "LEADERBOARD_ID_SCORE", (bool success) => {} );
		Social.ReportScore(gameMaster.totalBucksEarned, "LEADERBOARD_ID_BUCKS", (bool success) => {} );
		Social.ReportScore(gameMaster.unlockedLevel, "LEADERBOARD_ID_LEVEL", (bool success) => {} );
	}
	
	public void sendEventDeliverPizza (int deliveries) {
		// Convert.ToUInt32 throws OverflowException for a negative count; otherwise the event
		// grows by the whole delivery count at once.
		uint pizzaCount = Convert.ToUInt32(deliveries);
		GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent ("EVENT_ID_DELIVER_PIZZA", pizzaCount);
	}
	
	public void sendEventUnlockLevel () {
		GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent ("EVENT_ID_UNLOCK_LEVEL", 1);
	}
	
	public void sendMedalAchievements () {
		// The checks are separate ifs, not else-if, so every medal at or below the level is
		// reported; at level 40 the three Suburbia and the bronze and silver Metropolitan medals
		// are all sent.
		if(GetComponent<MainLevelCtl>().getCurrentLevel() >= 8) {
			Social.ReportProgress("ACHIEVEMENT_ID_BRONZE_SUBURBIA", 100f, (bool success) => {} );
		}
		if(GetComponent<MainLevelCtl>().getCurrentLevel() >= 16) {
			Social.ReportProgress("ACHIEVEMENT_ID_SILVER_SUBURBIA", 100f, (bool success) => {} );
		}
		if(GetComponent<MainLevelCtl>().getCurrentLevel() >= 24) {
			Social.ReportProgress("ACHIEVEMENT_ID_GOLD_SUBURBIA", 100f, (bool success) => {} );
		}
		
		if(GetComponent<MainLevelCtl>().getCurrentLevel() >= 32) {
			Social.ReportProgress("ACHIEVEMENT_ID_BRONZE_METROPOLITAN", 100f, (bool success) => {} );
		}
		if(GetComponent<MainLevelCtl>().getCurrentLevel() >= 40) {
			Social.ReportProgress("ACHIEVEMENT_ID_SILVER_METROPOLITAN", 100f, (bool success) => {} );
		}
		if(GetComponent<MainLevelCtl>().getCurrentLevel() >= 48) {
			Social.ReportProgress("ACHIEVEMENT_ID_GOLD_METROPOLITAN", 100f, (bool success) => {} );
		}
		
		if(GetComponent<MainLevelCtl>().getCurrentLevel() >= 56) {
			Social.ReportProgress("ACHIEVEMENT_ID_BRONZE_COUNTRYSIDE", 100f, (bool success) => {} );
		}
		if(GetComponent<MainLevelCtl>().getCurrentLevel() >= 64) {
			Social.ReportProgress("ACHIEVEMENT_ID_SILVER_COUNTRYSIDE", 100f, (bool success) => {} );
		}
		if(GetComponent<MainLevelCtl>().getCurrentLevel() >= 72) {
			Social.ReportProgress("ACHIEVEMENT_ID_GOLD_COUNTRYSIDE", 100f, (bool success) => {} );
		}
	}

	public void sendAchievements () {
		// These thresholds stack the same way: a score of 60 reports the 25 and 50 achievements
		// but not 100.
		if (GetComponent<MainLevelCtl>().score >= 25) {
			Social.ReportProgress("ACHIEVEMENT_ID_SCORE_25", 100f, (bool success) => {} );
		}
		if (GetComponent<MainLevelCtl>().score >= 50) {
			Social.ReportProgress("ACHIEVEMENT_ID_SCORE_50", 100f, (bool success) => {} );
		}
		if (GetComponent<MainLevelCtl>().score >= 100) {
			Social.ReportProgress("ACHIEVEMENT_ID_SCORE_100", 100f, (bool success) => {} );
		}

		// All three incremental achievements advance by the same bucks value from this run; 7
		// bucks adds 7 steps to each.
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_COLLECT_5_BUCKS", GetComponent<MainLevelCtl>().bucks, (bool success) => {} );
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_COLLECT_20_BUCKS", GetComponent<MainLevelCtl>().bucks, (bool success) => {} );
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_COLLECT_50_BUCKS", GetComponent<MainLevelCtl>().bucks, (bool success) => {} );
	}
}
