/*
 * Each share method builds a URL from gameLink and shareText and passes it to Application.OpenURL.
 * Every inserted value first goes through escape, which percent-encodes it, so spaces or '&' in
 * the text cannot break the query.
 */
using UnityEngine;

/// <summary>
/// Opens each service's share page with the game's link.
/// </summary>
public class SharingMaster : MonoBehaviour {

	public string gameLink = "https://play.google.com/store/apps/details?id=com.my.game";
	public string shareText = "Deliver pizzas on a scooter with me!";

	public void ShareURLOnFB () {
		Application.OpenURL ("https://www.facebook.com/sharer/sharer.php?u=" + escape (gameLink));
	}

	public void ShareURLOnTwitter () {
		Application.OpenURL ("https://twitter.com/intent/tweet?text=" + escape (shareText) + "&url=" + escape (gameLink));
	}

	public void ShareURLOnEmail () {
		Application.OpenURL ("mailto:?subject=" + escape (shareText) + "&body=" + escape (gameLink));
	}

	public void shareWithFriend () {
		// Text and link are joined with a space before escaping, so that space becomes %20.
		Application.OpenURL ("sms:?body=" + escape (shareText + " " + gameLink));
	}

	string escape (string text) {
		return System.Uri.EscapeDataString (text);
	}
}
