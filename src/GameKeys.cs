/*
 * Holds shared static settings: store and ad IDs, physics layer numbers, popup thresholds,
 * PlayerPrefs key names, achievement and leaderboard IDs, and the running background scroll
 * offsets. Other classes read and write these fields directly. Because the fields are static,
 * their values last for the whole run across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameKeys : MonoBehaviour {

    public static string RemoveAdIAPId = "3DRUSH001";
    public static string AppStoreLinkID = "YOUR_APP_STORE_ID";

    public static string AppName = "SKYBALL";

    public static string AdColonyAPIKey = "YOUR_ADCOLONY_APP_ID";
    public static string AdColonyZoneID = "YOUR_ADCOLONY_ZONE_ID";

    /// <summary>
    /// These colors hold all zero until something sets them; MoveBackroundObj averages MAINCOLOR,
    /// so an unset value gives white text.
    /// </summary>
    public static Color PRIMERYCOLOR;
    public static Color SECONDRYCOLOR;
    public static Color MAINCOLOR;

    public static string TinyURL = "https://play.google.com/store/apps/details?id=com.example.skyball";

    public static int layerBase = 8;
    public static int layerBackgoun = 9;
    public static int layerCoin = 10;
    public static int layerButton = 11;
    public static int layerPlayer = 12;

    /// <summary>
    /// RateUsPopUpCount is compared with the saved play or rate counter. NewCharacterPopUpCount is
    /// compared with the saved popup counter, which first-run setup starts at this same value.
    /// </summary>
    public static int RateUsPopUpCount = 15;
    public static int NewCharacterPopUpCount = 6;

    /// <summary>
    /// Names of saved values; renaming one makes existing installs lose that value and read the
    /// PlayerPrefs default instead.
    /// </summary>
    public static string kPrefSoundOn = "soundOn";
    public static string kPrefIsGameRated = "isGameRated";
    public static string kPrefGameRateCount = "GameRateCount";
    public static string kPrefCoins = "GameCoins";
    public static string kPrefPlayerIndex = "GamePlayer";
    public static string kPrefGamePlayCount = "GamePlay";
    public static string kPrefPlayerPrices = "PlayerPrices";
    public static string kPrefGameHighScore = "GameHighScore";
    public static string kPrefCharacterPopupCount = "CharacterPopupCount";

    public static string kPrefPlayerCharacters = "PlayerChars";

    /// <summary>
    /// GameCenter marks each achievement it reports. A missing entry reads as not unlocked.
    /// </summary>
    public static Dictionary<string, bool> achievementDic = new Dictionary<string, bool> ();

    #region Achivements
    /// <summary>
    /// IDs passed to GameCenter; the achievement entries also serve as keys of achievementDic.
    /// </summary>
    public const string leaderboard_high_score = "CgkI-Nqc_pcLEAIQCw";
    public const string kPrefAchivPoint100 = "CgkI-Nqc_pcLEAIQAQ";
    public const string kPrefAchivPoint200 = "CgkI-Nqc_pcLEAIQAg";
    public const string kPrefAchivPoint500 = "CgkI-Nqc_pcLEAIQAw";
    public const string kPrefAchivPoint1000 = "CgkI-Nqc_pcLEAIQBA";
    public const string kPrefAchivPoint1500 = "CgkI-Nqc_pcLEAIQBQ";
    public const string kPrefAchivGames100 = "CgkI-Nqc_pcLEAIQBg";
    public const string kPrefAchivGames500 = "CgkI-Nqc_pcLEAIQBw";
    public const string kPrefAchivGames1000 = "CgkI-Nqc_pcLEAIQCA";
    public const string kPrefAchivBalls10 = "CgkI-Nqc_pcLEAIQCQ";
    public const string kPrefAchivBallsAll = "CgkI-Nqc_pcLEAIQCg";
    #endregion

    public static Material MATERIAL_TILE;

    public static bool firstTimeGameScreen = true;
    public static bool firstTimeGoolePlay = true;

    /// <summary>
    /// MoveTexture keeps adding to these offsets, so after a scene reload the scroll carries on
    /// from where it stopped.
    /// </summary>
    public static Vector2 BackgroundScroll1=new Vector2(1, 1);
	public static Vector2 BackgroundScroll2=new Vector2(0.6f,2.0f);
	public static Vector2 BackgroundScroll3=new Vector2(0.0f,0.0f);
}
