using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Reads the progress saved in the cloud and merges it into the GameMaster on this object.
/// </summary>
public class SaveGame : MonoBehaviour {

	public void autoLoadFromCloud () {
		PlayGamesPlatform.Instance.SavedGame.ReadBinaryData ("progress", (bool success, byte[] data) => {
			if (success) {
				GetComponent<GameMaster> ().MergeWith (System.Text.Encoding.UTF8.GetString (data));
			}
		});
	}
}
