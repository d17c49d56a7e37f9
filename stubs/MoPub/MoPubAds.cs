// Stand-in for the MoPub ads plug-in (not rebuilt): no ad network; each call prints what a player
// would see of it.
using System;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
    public const string _RemoveAdPrefs = "RemoveAds";
    public const string _bannerAdUnitId = "banner";
    public const string _interstitialOnSelectionId = "menu interstitial";
    public const string _interstitialOnGpEndId = "gameplay interstitial";

    public static void initBanner(string adUnitId, MoPubAdPosition position) => Print(adUnitId + " set up at " + position);
    public static void showBanner() => Print("banner shown");
    public static void hideBanner() => Print("banner hidden");
    public static void destroyBanner() => Print("banner destroyed");
    public static void loadAd(string adUnitId) => Print(adUnitId + " loaded");
    public static void showAd(string adUnitId) => Print(adUnitId + " shown");

    static void Print(string line) => Console.WriteLine("[ads] " + line);
}
