// Stand-in for the Heyzap ad service, which can't be had here: no ad is fetched from anywhere; Fetch loads
// one incentivized ad, Show uses it up, and each show prints one line saying which ad it would be.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static void Start(string publisherId, int options) { }
    }

    public static class HZInterstitialAd
    {
        public static void Show() => Console.WriteLine("Ad: Heyzap interstitial");
    }

    public static class HZIncentivizedAd
    {
        static bool loaded;

        public static void Fetch() => loaded = true;
        public static bool IsAvailable() => loaded;

        public static void Show()
        {
            loaded = false;
            Console.WriteLine("Ad: Heyzap incentivized");
        }
    }
}
