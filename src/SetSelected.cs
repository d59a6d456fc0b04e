using UnityEngine;

/// <summary>
/// On each character of the selection row; index is its slot (1-25) in the stored characters and
/// prices.
/// </summary>
public class SetSelected : MonoBehaviour {

	public int index;
	public bool isPurchased;

	void OnEnable () {
		TouchDetect.MyTouchDetectSelectAtIndex += MyTouchDetectSelectAtIndex;
	}

	void OnDisable () {
		TouchDetect.MyTouchDetectSelectAtIndex -= MyTouchDetectSelectAtIndex;
	}

	/// <summary>
	/// Shows the price and buy button for a locked character, and hides them for an owned one.
	/// </summary>
	public void CheckIsCharacterUnclocked () {
		isPurchased = PlayerPrefsX.GetBoolArray (GameKeys.kPrefPlayerCharacters) [index];

		if (isPurchased) {
			GameController.instance.HideUnlockButton ();
		} else {
			GameController.instance.ShowUnlockButtonWithPrice (PlayerPrefsX.GetIntArray (GameKeys.kPrefPlayerPrices) [index]);
		}
	}

	/// <summary>
	/// Too few coins change nothing.
	/// </summary>
	public void UnlockThisCharacter () {
		int price = PlayerPrefsX.GetIntArray (GameKeys.kPrefPlayerPrices) [index];

		if (!isPurchased && GameController.instance.coin >= price) {
			GameController.instance.UpdateAndUnlockChaaracterPref (index, price);
			CheckIsCharacterUnclocked ();
		}
	}

	void MyTouchDetectSelectAtIndex (int touch) {
		if (touch == index) {
			PlayerPrefs.SetInt (GameKeys.kPrefPlayerIndex, index);
			PlayerPrefs.Save ();
		}
	}
}
