// Plain stand-in for the Chartboost SDK's Unity plugin, not the real SDK: it never has an ad.
// Caching an interstitial raises didFailToLoadInterstitialEvent; none is ever cached or shown.
using System;

namespace Chartboost
{
    public static class CBBinding
    {
        public static void init(string appId, string appSignature)
        {
        }

        public static void cacheInterstitial(string location)
        {
            CBManager.RaiseDidFailToLoadInterstitial(location, CBManager.CBImpressionError.NoAdFound);
        }

        public static bool hasCachedInterstitial(string location)
        {
            return false;
        }

        public static void showInterstitial(string location)
        {
        }
    }

    public static class CBManager
    {
        public enum CBImpressionError { Internal, NoAdFound }

        public static event Action<string, CBImpressionError> didFailToLoadInterstitialEvent;

        public static event Action<string> didDismissInterstitialEvent;

        internal static void RaiseDidFailToLoadInterstitial(string location, CBImpressionError error)
        {
            if (didFailToLoadInterstitialEvent != null)
                didFailToLoadInterstitialEvent(location, error);
        }
    }
}
