// Stand-in for the Chartboost ad service (plain, no network): a cached rewarded video stays
// available, and showing it raises didCompleteRewardedVideo at once with a reward of 20. Clearing
// cached leaves it with no video.
using System;

public class CBLocation
{
    public static readonly CBLocation Default = new CBLocation();
}

public static class Chartboost
{
    public static bool cached;
    public static event Action<CBLocation, int> didCompleteRewardedVideo;

    public static void cacheRewardedVideo(CBLocation location) => cached = true;
    public static bool hasRewardedVideo(CBLocation location) => cached;

    public static void showRewardedVideo(CBLocation location)
    {
        if (!cached) return;
        Console.WriteLine("Chartboost rewarded video");
        didCompleteRewardedVideo?.Invoke(location, 20);
    }
}
