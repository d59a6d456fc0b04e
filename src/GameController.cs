/*
 * Keeps one shared controller per scene that seeds saved settings on first run, holds the run's
 * score and the coin total, and shows them in UI text. Callers go through the static instance.
 * Score, coin and play-count changes write PlayerPrefs and then check GameCenter achievement
 * thresholds. Coins are saved at once, while Update moves the coin label toward the new total one
 * step per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake to run; the reward handler in MyAdColonyAds reaches the controller
	/// through it.
	/// </summary>
	public static GameController instance;

	public Text textScore;
	public Text textCoin;
	public Text textBestScore;
	public Text textGameCount;

	public GameObject textPrice;
	public GameObject buttonUnlock;

	/// <summary>
	/// When set, Awake clears the first-run flag so every default below is written again.
	/// </summary>
	public bool clearPref;

	public int score;
	public int coin;

	/// <summary>
	/// True while Update should keep stepping the coin label toward coin.
	/// </summary>
	bool startUpdateCoin;

	void Awake()
	{
		Application.targetFrameRate = 60;
		// A later copy destroys only this component, so instance stays on the first one.
		if (instance == null)
		{instance = this;}
		else
		{Destroy(this);}

		if (clearPref) {
			PlayerPrefsX.SetBool ("FirstTime", false);
		}

		if (!PlayerPrefsX.GetBool ("FirstTime")) {
			PlayerPrefsX.SetBool ("FirstTime", true);

			PlayerPrefsX.SetBool (GameKeys.kPrefSoundOn , true);
			PlayerPrefsX.SetBool (GameKeys.kPrefIsGameRated , false);
			PlayerPrefs.SetInt (GameKeys.kPrefGameRateCount,0);
			PlayerPrefs.SetInt (GameKeys.kPrefCharacterPopupCount, GameKeys.NewCharacterPopUpCount);
			PlayerPrefs.SetInt (GameKeys.kPrefCoins , 0);
			PlayerPrefs.SetInt (GameKeys.kPrefPlayerIndex , 1);
			PlayerPrefs.SetInt (GameKeys.kPrefGamePlayCount,0);

			// One flag per character, 26 in all, with the first two owned; its order must match
			// Prices and the index given to UpdateAndUnlockChaaracterPref.
			bool[] bItems = { true , true , false , false , false , false,
							false , false , false , false , false , false, 
							false , false , false , false , false , false , false,
							false , false , false , false,false,false,false};

			PlayerPrefsX.SetBoolArray (GameKeys.kPrefPlayerCharacters, bItems);

			// Price at the same index: two free, one at 50, fourteen at 100 and nine at 500.
			int[] Prices = { 0 , 0 , 50 , 100 , 100 , 100, 100, 100, 100,
							 100, 100 , 100 , 100 , 100 , 100, 100 , 100, 500, 500,
							 500 , 500 , 500, 500 , 500 , 500 , 500};

			PlayerPrefsX.SetIntArray (GameKeys.kPrefPlayerPrices, Prices);
			PlayerPrefs.Save();
		}

		// In the editor every Awake reselects character 1.
		if (Application.isEditor) {
			PlayerPrefs.SetInt (GameKeys.kPrefPlayerIndex , 1);
			PlayerPrefs.Save();
		}

		score = 0;
		coin = PlayerPrefs.GetInt(GameKeys.kPrefCoins);

	}



	void Start ()
	{
		if (textScore != null) {
			// The "000" format pads to three digits, so 7 shows as 007.
			textScore.text = score.ToString("000");
		}
		if (textBestScore != null) {
			textBestScore.text = "BEST - " + PlayerPrefs.GetInt (GameKeys.kPrefGameHighScore).ToString ("0");
		}

		textCoin.text = coin.ToString("000");

		if (textGameCount != null) {
			textGameCount.text = "PLAYED - " + PlayerPrefs.GetInt (GameKeys.kPrefGamePlayCount);
		}

	}

	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}

		if (startUpdateCoin) {
			UpdateCoin ();
		}

	}

	void UpdateCoin ()
	{
		if (textCoin != null) {
			// The count is read back from the label, so the label must hold only digits.
			int currentCoin = int.Parse (textCoin.text);

			// Steps one coin per frame: from 050 toward 53 it shows 051, 052, 053, and then the
			// else branch stops. A label reading 0 jumps straight to the total.
			if (currentCoin != coin && currentCoin != 0)
			{
				if (currentCoin > coin)
				{
					textCoin.text = (currentCoin - 1).ToString ("000");
				} else {
					textCoin.text = (currentCoin + 1).ToString ("000");
				}
			} else {
				textCoin.text = coin.ToString ("000");
				startUpdateCoin = false;
			}
		}
	}

	public void AddMainScore(int scoreToadd)
	{
		score += scoreToadd;

		AchievementScoreUnlock ();

		if (textScore != null) {
			textScore.text = score.ToString ("000");
		}
	}

	public void AddTotalCoin(int coinToadd)
	{
		coin += coinToadd;
		// Saved before the label catches up; a negative amount spends coins.
		PlayerPrefs.SetInt (GameKeys.kPrefCoins , coin);
		PlayerPrefs.Save ();
		startUpdateCoin = true;
	}

	public void SubmitHighScoreToLeaderBoard()
	{
		// Only a new best is stored. The branch also picks the counter that gates the rate-us
		// popup: the play count here and the rate count in the else branch.
		if (PlayerPrefs.GetInt (GameKeys.kPrefGameHighScore) < score) {
			PlayerPrefs.SetInt (GameKeys.kPrefGameHighScore , score);

			textBestScore.text = "BEST - " + PlayerPrefs.GetInt (GameKeys.kPrefGameHighScore).ToString("0");

			// The rate-us popup takes priority; the character popup needs an unlockable character
			// and its saved counter at NewCharacterPopUpCount or more.
			if (PlayerPrefsX.GetBool (GameKeys.kPrefIsGameRated) == false && PlayerPrefs.GetInt (GameKeys.kPrefGamePlayCount) >= GameKeys.RateUsPopUpCount) {

				RateUs.instance.OpenRateUsPopUp ();

			} else if (UnlockCharacterPopUp.instance.CheckPossiblityOfUnlockedCharacter () && PlayerPrefs.GetInt (GameKeys.kPrefCharacterPopupCount) >= GameKeys.NewCharacterPopUpCount) {

				UnlockCharacterPopUp.instance.OpenUnlockCharacterPopUp ();

			}

		} else {
			// on every game over diaplay rate us
			if (PlayerPrefsX.GetBool (GameKeys.kPrefIsGameRated) == false && PlayerPrefs.GetInt (GameKeys.kPrefGameRateCount) >= GameKeys.RateUsPopUpCount) {

				RateUs.instance.OpenRateUsPopUp ();

			} else if (UnlockCharacterPopUp.instance.CheckPossiblityOfUnlockedCharacter () && PlayerPrefs.GetInt (GameKeys.kPrefCharacterPopupCount) >= GameKeys.NewCharacterPopUpCount) {

				UnlockCharacterPopUp.instance.OpenUnlockCharacterPopUp ();

			}
		}

		// The stored best is sent, not this run's score.
		GameCenter.ReportScoreToLeaderboard (PlayerPrefs.GetInt (GameKeys.kPrefGameHighScore));

		AchievementScoreUnlock ();
	}

	void AchievementScoreUnlock()
	{
		// Only the highest unmarked threshold is reported per call. At 1200 with nothing marked,
		// 1000 goes out, and the lower ones wait for later calls after 1000 is marked.
		if (score >= 1500 && !checkIsAchievementAlreadyUnlocked (GameKeys.kPrefAchivPoint1500)) {

			GameCenter.ReportAchiementToLeaderboard (GameKeys.kPrefAchivPoint1500);

		} else if (score >= 1000 && !checkIsAchievementAlreadyUnlocked (GameKeys.kPrefAchivPoint1000)) {

			GameCenter.ReportAchiementToLeaderboard (GameKeys.kPrefAchivPoint1000);

		} else if (score >= 500 && !checkIsAchievementAlreadyUnlocked (GameKeys.kPrefAchivPoint500)) {

			GameCenter.ReportAchiementToLeaderboard (GameKeys.kPrefAchivPoint500);

		} else if (score >= 200 && !checkIsAchievementAlreadyUnlocked (GameKeys.kPrefAchivPoint200)) {

			GameCenter.ReportAchiementToLeaderboard (GameKeys.kPrefAchivPoint200);

		} else if (score >= 100 && !checkIsAchievementAlreadyUnlocked (GameKeys.kPrefAchivPoint100)) {

			GameCenter.ReportAchiementToLeaderboard (GameKeys.kPrefAchivPoint100);
		}

	}

	public void LoadGameScreen(int i)
	{
		Application.LoadLevel (i);
	}

	public void ShowUnlockButtonWithPrice(int price)
	{
		// textPrice must carry a TextMesh; 50 shows as 050.
		textPrice.GetComponent<TextMesh> ().text = price.ToString ("000");
		buttonUnlock.SetActive (true);
	}

	public void HideUnlockButton()
	{
		buttonUnlock.SetActive (false);
	}

	public void IncreaseGamePlayCounter()
	{
		//	Game Play count
		int count = PlayerPrefs.GetInt (GameKeys.kPrefGamePlayCount);
		// Two counters rise together: the lifetime play count and the rate-us counter.
		count++;
		PlayerPrefs.SetInt (GameKeys.kPrefGamePlayCount , count);

		//	Rate Us pop up
		int ratePopUpCount = PlayerPrefs.GetInt(GameKeys.kPrefGameRateCount);
		ratePopUpCount++;
		PlayerPrefs.SetInt (GameKeys.kPrefGameRateCount , ratePopUpCount);

		PlayerPrefs.Save ();

		if (textGameCount != null) {
			textGameCount.text = "PLAYED - " + count;
		}

		AchievementGameUnlock ();

	}

	void AchievementGameUnlock()
	{
		int count = PlayerPrefs.GetInt (GameKeys.kPrefGamePlayCount);

		if (count >= 1000 && !checkIsAchievementAlreadyUnlocked (GameKeys.kPrefAchivGames1000)) {

			GameCenter.ReportAchiementToLeaderboard (GameKeys.kPrefAchivGames1000);

		} else if (count >= 500 && !checkIsAchievementAlreadyUnlocked (GameKeys.kPrefAchivGames500)) {

			GameCenter.ReportAchiementToLeaderboard (GameKeys.kPrefAchivGames500);

		} else if (count >= 100 && !checkIsAchievementAlreadyUnlocked (GameKeys.kPrefAchivGames100)) {

			GameCenter.ReportAchiementToLeaderboard (GameKeys.kPrefAchivGames100);

		}
	}

	bool checkIsAchievementAlreadyUnlocked(string strID)
	{
		bool isAchievementUnlocked = false;


		GameKeys.achievementDic.TryGetValue (strID,out isAchievementUnlocked);

		return isAchievementUnlocked;
	}

	public void UpdateAndUnlockChaaracterPref(int index , int price)
	{
		bool[] aBools = PlayerPrefsX.GetBoolArray (GameKeys.kPrefPlayerCharacters);
		// index must fit the saved array, 0 to 25 with the defaults, and it also becomes the
		// selected character.
		aBools [index] = true;
		PlayerPrefsX.SetBoolArray (GameKeys.kPrefPlayerCharacters , aBools);
		PlayerPrefs.SetInt (GameKeys.kPrefPlayerIndex , index);
		AddTotalCoin (-price);

		// The count leaves out one default, so all 26 owned gives 25. Once the 10 achievement is
		// marked, a count of 25 or more reports the all-characters one.
		if (NoOfUnlockedCharacter (aBools) >= 10 && !checkIsAchievementAlreadyUnlocked (GameKeys.kPrefAchivBalls10)) {

			GameCenter.ReportAchiementToLeaderboard (GameKeys.kPrefAchivBalls10);

		} else if (NoOfUnlockedCharacter (aBools) >= 25 && !checkIsAchievementAlreadyUnlocked (GameKeys.kPrefAchivBallsAll)) {

			GameCenter.ReportAchiementToLeaderboard (GameKeys.kPrefAchivBallsAll);

		}
	}

	public int NoOfUnlockedCharacter(bool[] characters)
	{
		int count = 0;
		foreach (bool flag in characters) {
			if (flag) {
				count++;
			}
		}
		count--;		// remove the default character
		return count;
	}

	public void playButtonTapClip()
	{
		// Plays only with sound on, and needs an AudioSource on this object.
		if (!PlayerPrefsX.GetBool (GameKeys.kPrefSoundOn)) {
			return;
		}
		GetComponent<AudioSource> ().Play ();
	}

}
