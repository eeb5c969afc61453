// Plain stand-in for the AdMob Android plugin (AdMobAndroid / AdMobAndroidManager), not the real SDK:
// it never has an ad. Requesting an interstitial raises interstitialFailedToReceiveAdEvent.
using System;

public static class AdMobAndroid
{
    public static void init(string publisherId)
    {
    }

    public static void setTestDevices(string[] testDevices)
    {
    }

    public static void requestInterstital(string adUnitId)
    {
        AdMobAndroidManager.RaiseInterstitialFailedToReceiveAd("no fill");
    }

    public static bool isInterstitalReady()
    {
        return false;
    }

    public static void displayInterstital()
    {
    }
}

public static class AdMobAndroidManager
{
    public static event Action<string> interstitialFailedToReceiveAdEvent;

    public static event Action interstitialDismissingScreenEvent;

    internal static void RaiseInterstitialFailedToReceiveAd(string error)
    {
        if (interstitialFailedToReceiveAdEvent != null)
            interstitialFailedToReceiveAdEvent(error);
    }
}
