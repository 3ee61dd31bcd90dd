// Stand-in for the Chartboost ad service, which can't be had here: caching does nothing and a show prints
// one line saying which ad it would be.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) { }
        public static void showInterstitial(CBLocation location) => Console.WriteLine("Ad: Chartboost interstitial");
    }
}
