/*
 * Configures the AdColony plugin at Start and shows rewarded videos on request. Callbacks are
 * assigned just before each show. A successful reward adds its amount through
 * GameController.instance, so a controller must exist.
 */
using UnityEngine;

public class MyAdColonyAds : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		AdColony.Configure ("1.0", GameKeys.AdColonyAPIKey, new string[] { GameKeys.AdColonyZoneID });
	}

	public static void ShowAdColonyAds()
	{
		AdColony.OnVideoStarted = OnVideoStarted;
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.ShowV4VC(true);
	}

	public static bool IsAdColonyAdsAvailable()
	{
		return AdColony.IsV4VCAvailable ();
	}

	public static void OnVideoStarted()
	{
	}

	public static void OnVideoFinished(bool ad_shown)
	{
	}

	public static void OnV4VCResult(bool success, string name, int amount)
	{
		if (success) {
			GameController.instance.AddTotalCoin (amount);
		}
	}

}
