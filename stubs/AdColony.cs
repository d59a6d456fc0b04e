// Stand-in for the AdColony ad service (plain, no network): a configured zone has a rewarded video,
// and showing it runs the started, finished and reward callbacks at once with success and a reward
// of 10. Configured with no zone, it has no video.
using System;

public static class AdColony
{
    public static Action OnVideoStarted;
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string, int> OnV4VCResult;
    static string[] zones = { };

    public static void Configure(string version, string appId, params string[] zoneIds) => zones = zoneIds;
    public static bool IsV4VCAvailable() => zones.Length > 0;

    public static bool ShowV4VC(bool popup)
    {
        if (!IsV4VCAvailable()) return false;
        Console.WriteLine("AdColony rewarded video, zone " + zones[0]);
        OnVideoStarted?.Invoke();
        OnVideoFinished?.Invoke(true);
        OnV4VCResult?.Invoke(true, "coins", 10);
        return true;
    }
}
