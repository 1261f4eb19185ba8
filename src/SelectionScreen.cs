using UnityEngine;

public class SelectionScreen : MonoBehaviour {

	/// <summary>
	/// Item 0 of each type is owned from the start; any other once PlayerPrefs holds it as bought
	/// (1 under the type and id, e.g. "helmet_3").
	/// </summary>
	public bool checkOwnedBool (int itemId, string itemType) {
		return itemId == 0 || PlayerPrefs.GetInt (itemType + "_" + itemId) == 1;
	}

	/// <summary>
	/// The go button: on to the main level, which opens on its level select.
	/// </summary>
	public void loadMainLevel () {
		Application.LoadLevel (3);
	}
}
