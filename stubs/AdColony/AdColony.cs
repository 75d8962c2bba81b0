// Stand-in for the AdColony ad network plug-in (outside code, not rebuilt): a video ad is available in every configured zone and plays by calling back when done.
using System;
using System.Collections.Generic;

public static class AdColony
{
    // Zone ids of the ads played, in order.
    public static readonly List<string> ShownAds = new List<string>();
    // Called when an ad ends: true when it played to its end. Set it before ShowVideoAd (the ad here ends at once).
    public static Action<bool> OnVideoFinished;

    static readonly HashSet<string> zones = new HashSet<string>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        zones.Clear();
        zones.UnionWith(zoneIds);
    }

    public static bool IsVideoAvailable(string zoneId) => zones.Contains(zoneId);

    public static bool ShowVideoAd(string zoneId)
    {
        if (!IsVideoAvailable(zoneId)) return false;
        ShownAds.Add(zoneId);
        OnVideoFinished?.Invoke(true);
        return true;
    }
}
