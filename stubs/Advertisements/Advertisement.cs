// Stand-in for Unity Ads, UnityEngine.Advertisements (the members the game calls): every placement has an ad ready, and a shown ad ends Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }

    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        // The ad is watched to its end at once.
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
