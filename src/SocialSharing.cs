using UnityEngine;

public static class SocialSharing {

	public static string shareURL = "https://twitter.com/intent/tweet?text=";

	/// <summary>
	/// Opens a share page with the best score, the game's name and its store link.
	/// </summary>
	public static void ShareOnSociaMedia () {
		string message = "I scored " + PlayerPrefs.GetInt (GameKeys.kPrefGameHighScore) + " in " + GameKeys.AppName + "! " + GameKeys.TinyURL;
		Application.OpenURL (shareURL + System.Uri.EscapeDataString (message));
	}
}
