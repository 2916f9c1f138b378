// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an ad is ready unless a test
// says otherwise, a shown rewarded ad reports that it finished, and a banner shows or hides.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad shown: " + placementId);
            options.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
        }

        internal static void Reset() { ready = true; Banner.isShowing = false; }

        public static class Banner
        {
            public static bool isShowing;
            public static void Show(string placementId) => isShowing = true;
            public static void Hide() => isShowing = false;
        }
    }
}
