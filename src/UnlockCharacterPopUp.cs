/*
 * Keeps the unlock popup and a flag that mirrors whether it is shown; open and close change both
 * together. The check reads the owned flags and the prices, matched by index, and stops at the
 * first unowned character priced at or below the current coins.
 */
using UnityEngine;

public class UnlockCharacterPopUp : MonoBehaviour {

	public static UnlockCharacterPopUp instance;

	public GameObject popUp;
	public bool isUnlockCharPopedUp;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// True when the coins pay for some character not yet owned.
	/// </summary>
	public bool CheckPossiblityOfUnlockedCharacter () {
		bool[] characters = PlayerPrefsX.GetBoolArray (GameKeys.kPrefPlayerCharacters);
		int[] prices = PlayerPrefsX.GetIntArray (GameKeys.kPrefPlayerPrices);

		for (int i = 0; i < characters.Length; i++) {
			if (!characters [i] && prices [i] <= GameController.instance.coin) {
				return true;
			}
		}
		return false;
	}

	public void OpenUnlockCharacterPopUp () {
		isUnlockCharPopedUp = true;
		popUp.SetActive (true);
	}

	public void ClosePopUp () {
		isUnlockCharPopedUp = false;
		popUp.SetActive (false);
	}
}
