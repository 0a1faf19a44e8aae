/*
 * Runs one rewarded ad at a time and, when it finishes, credits the requested reward through the
 * GameManager and saves. WatchAd stores the reward type, amount and callback in fields and sets a
 * block flag. HandleAdReward is handed to WatchAdUtil.ShowRewardedAd as the result callback; it
 * reads those fields, reports success to the caller and clears the flag. Requests made while an ad
 * is pending are dropped.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

[RequireComponent(typeof(GameManager))]
public class AdManager : MonoBehaviour
{
    [SerializeField] private GameManager gameManager;

    private AdRewardType rewardType;
    private int amount;
    private Action<bool> onFinished;
    private bool block;

    private void OnValidate()
    {
        if (null == gameManager)
            gameManager = GetComponent<GameManager>();
    }

    public void WatchAd(AdRewardType rewardType, int amount, Action<bool> onFinished = null)
    {
        // A request while blocked returns at once and its onFinished is never called.
        if (block)
            return;

        this.rewardType = rewardType;
        this.amount = amount;
        this.onFinished = onFinished;

        block = true;
        WatchAdUtil.ShowRewardedAd(HandleAdReward);
    }

    void HandleAdReward(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                GiveReward(rewardType, amount);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }

        // Skipped and failed ads both report false; only Finished reports true.
        onFinished?.Invoke(result == ShowResult.Finished);

        block = false;
    }

    public void GiveReward(AdRewardType rewardType, int amount)
    {
        // Only Nuts grants anything; any other reward type does nothing.
        switch (rewardType)
        {
            case AdRewardType.Nuts:
                gameManager.PlayerData.AddNutsFromAd(amount);
                gameManager.SaveData();
                break;
        }
    }
}
