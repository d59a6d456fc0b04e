using UnityEngine;

public class RateUs : MonoBehaviour {

	public static RateUs instance;

	public GameObject popUp;
	public bool isRateUsPopedUp;

	void Awake () {
		instance = this;
	}

	public void OpenRateUsPopUp () {
		isRateUsPopedUp = true;
		popUp.SetActive (true);
	}

	/// <summary>
	/// Rate button: opens the store page; once rated, the popup never opens again.
	/// </summary>
	public void RateNow () {
		Application.OpenURL (GameKeys.TinyURL);
		PlayerPrefsX.SetBool (GameKeys.kPrefIsGameRated, true);
		PlayerPrefs.Save ();
		ClosePopUp ();
	}

	/// <summary>
	/// Later button: the rate counter starts again from 0.
	/// </summary>
	public void RateLater () {
		PlayerPrefs.SetInt (GameKeys.kPrefGameRateCount, 0);
		PlayerPrefs.Save ();
		ClosePopUp ();
	}

	void ClosePopUp () {
		isRateUsPopedUp = false;
		popUp.SetActive (false);
	}
}
