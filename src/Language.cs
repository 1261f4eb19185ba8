using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's strings in the chosen language, read from the Resources file named by its code
/// ("KEY=text" lines). The code is kept in PlayerPrefs; English until another is chosen.
/// </summary>
public static class Language {

	static string loadedCode;
	static Dictionary<string, string> strings = new Dictionary<string, string> ();

	public static void SwitchLanguage (string code) {
		PlayerPrefs.SetString ("language", code);
		load (code);
	}

	/// <summary>
	/// The key itself when the language has no text for it.
	/// </summary>
	public static string Get (string key) {
		string code = PlayerPrefs.GetString ("language", "EN");
		if (code != loadedCode) {
			load (code);
		}
		string text;
		return strings.TryGetValue (key, out text) ? text : key;
	}

	static void load (string code) {
		strings.Clear ();
		foreach (string line in Resources.Load<TextAsset> (code).text.Split ('\n')) {
			int split = line.IndexOf ('=');
			if (split > 0) {
				strings[line.Substring (0, split)] = line.Substring (split + 1).Trim ();
			}
		}
		loadedCode = code;
	}
}
