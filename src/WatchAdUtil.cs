/*
 * Shows the rewarded video placement of Unity Ads and reports how it ended.
 */
using System;
using UnityEngine.Advertisements;

public static class WatchAdUtil
{
    const string RewardedPlacement = "rewardedVideo";

    public static bool CanWatchRewardAd()
    {
        return Advertisement.IsReady(RewardedPlacement);
    }

    /// <summary>
    /// An ad that isn't ready ends Failed at once, so the caller is always answered.
    /// </summary>
    public static void ShowRewardedAd(Action<ShowResult> onResult)
    {
        if (!CanWatchRewardAd())
        {
            onResult(ShowResult.Failed);
            return;
        }

        Advertisement.Show(RewardedPlacement, new ShowOptions { resultCallback = onResult });
    }
}
