// Stand-in for the Unity Ads package, not its code: only what AdsManager calls, and no network. A
// shown video is printed and reports at once that it finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads video shown: " + placementId);
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
