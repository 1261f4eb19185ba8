using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the text of keyValue in the chosen language on this object's Text.
/// </summary>
public class LocalizedText : MonoBehaviour {

	public string keyValue;

	void Start () {
		forceUpdate ();
	}

	public void forceUpdate () {
		GetComponent<Text> ().text = Language.Get (keyValue);
	}
}
