/*
 * Passes Chartboost's rewarded-video completion on as the static MyChartboostVideoDismissed event,
 * keeping only the reward. The handler is attached in OnEnable and removed in OnDisable, so a
 * disabled component forwards nothing. Start caches a video at the default location, where the
 * static helpers check for one and show it.
 */
using UnityEngine;

public class MyChartboostAd : MonoBehaviour 
{
	public delegate void MyChartboostAdDelegate(int reward);
	public static event MyChartboostAdDelegate MyChartboostVideoDismissed;

	void OnEnable ()
	{
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}

	void OnDisable ()
	{
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}

	void Start ()
	{
		Chartboost.cacheRewardedVideo (CBLocation.Default);
	}

	public static bool hasChartboostVideoAd()
	{
		return Chartboost.hasRewardedVideo (CBLocation.Default);
	}

	public static void ShowChartboostVideoAds()
	{
		Chartboost.showRewardedVideo (CBLocation.Default);
	}

	/// <summary>
	/// The reward reaches TouchDetect's Button6, which credits it as coins.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		if (MyChartboostVideoDismissed != null) {
			MyChartboostVideoDismissed (reward);
		}
	}
}
