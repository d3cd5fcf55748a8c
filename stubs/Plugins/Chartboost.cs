// Stand-in for the Chartboost SDK plug-in, not its code: only what AdsManager calls, and no
// network. Showing an interstitial prints it.
using UnityEngine;

namespace ChartboostSDK
{
    public static class CBLocation
    {
        public const string Default = "Default";
    }

    public static class Chartboost
    {
        public static void showInterstitial(string location) => Debug.Log("Chartboost interstitial shown: " + location);
    }
}
