/*
 * Toggles the saved sound flag and writes prefs at once; an unset flag reads as off.
 */
using UnityEngine;

public class SoundOnOff : MonoBehaviour {

	public static SoundOnOff instance;

	void Awake () {
		instance = this;
	}

	public void changeSound () {
		PlayerPrefsX.SetBool (GameKeys.kPrefSoundOn, !PlayerPrefsX.GetBool (GameKeys.kPrefSoundOn));
		PlayerPrefs.Save ();
	}
}
