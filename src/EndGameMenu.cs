/*
 * Runs the end-of-round results panel. Open resets the texts and counters, reads the nuts,
 * distance and nut multiplier from GameManager, and starts a coroutine. The coroutine tweens the
 * raw nut count, then the multiplied count, then the distance, and then fills each mission's
 * progress bar. Both nut tweens go through SetDisplayedNutValue, which records the last shown
 * value so the next tween, including the ad bonus, continues from it. The disabled flag is set by
 * Quit or Play; it blocks quit and ad requests, and MainMenuScene reads it to ignore the play
 * button.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ObleDor.Audio;
using ObleDor.Math;
using ObleDor.Core.Data;

public class EndGameMenu : MonoBehaviour
{
    #region Serialized Fields
    [SerializeField]
    private TextMeshProUGUI distanceTextField;
    [SerializeField]
    private TextMeshProUGUI nutsCollected;
    [SerializeField]
    private GameObject initialSelected;
    [SerializeField]
    public Animator EndGameUIAnimator;
    [SerializeField]
    public Animator cameraAnimator;
    [SerializeField]
    private Button watchAdButton;
    [SerializeField]
    private GameObject twoTimesIndicator;
    [SerializeField]
    private ParticleSystem mainConfetti;
    [SerializeField]
    private ParticleSystem[] missionConfetti;
    [SerializeField]
    private float numberTime = 1.25f;
    [SerializeField]
    private float waitTime = 0.75f;
    [SerializeField]
    private float punchTime = 0.33f;
    [SerializeField]
    private Vector3 punchAmount = Vector3.one;
    [SerializeField]
    [Header("Audio")]
    private AudioAsset openSfx;
    [SerializeField]
    private PlayChainSFX nutChainSfx;
    [SerializeField]
    private PlayChainSFX nutDoubleSfx;
    [SerializeField]
    private PlayChainSFX distanceChainSfx;
    [SerializeField]
    private AudioAsset goalFillSfx;
    [SerializeField]
    private AudioAsset goalFinishedSfx;
    [SerializeField]
    private AudioAsset watchAdFinishedSfx;
    [SerializeField]
    private AudioAsset watchAdFoldoutSfx;
    [SerializeField]
    private float watchAdFoldoutDelay;
    [SerializeField]
    private float transitionDelay = 0.5f;
    #endregion Serialized Fields
    #region Fields
    private RunData currentRunData;
    /// <summary>
    /// Multiplier from GameManager applied to the run's nuts; the extra tween step runs only when
    /// it is greater than 1.
    /// </summary>
    private int nutMod = 1;
    /// <summary>
    /// Nuts after the multiplier, e.g. 40 collected with nutMod 2 gives 80; this is also the amount
    /// passed to the ad reward and added to the display on success.
    /// </summary>
    private int totalNutValue;
    /// <summary>
    /// Value the nut text last finished tweening to; the next nut tween starts from here.
    /// </summary>
    private int displayedNutValue;
    /// <summary>
    /// True once the reward is claimed, or from Open onward when no rewarded ad is available;
    /// either way it makes WatchAd do nothing.
    /// </summary>
    private bool hasWatchedAd = false;
    private MissionDisplayList missionDisplayList;
    private bool disabled;
    #endregion Fields
    #region Properties
    public bool Disabled { get { return disabled; } }
    #endregion Properties
    #region Public Methods
    public void Open()
    {
        // The mission list is taken from the MainMenuScene singleton on the first Open and reused
        // on later ones.
        if (null == missionDisplayList)
        {
            missionDisplayList = MainMenuScene.Instance.MissionDisplayList;
        }

        missionDisplayList.gameObject.SetActive(true);
        // The displays returned here are the ones AnimateEndGamePanel animates, in this order.
        List<MissionDisplay> missionDisplays = missionDisplayList.EnqueueMissionList();

        gameObject.SetActive(true);
        nutMod = GameManager.Instance.NutModifier;
        currentRunData = GameManager.Instance.CurrentRunData;
        // Both texts start at zero because the distance tween counts up from 0 and the nut tween
        // from displayedNutValue, which is reset below.
        distanceTextField.text = "0m";
        nutsCollected.text = "0";
        UIUtil.SetInitialSelection(initialSelected);

        AudioManager.PlayAudio(openSfx);
        //Opens the panel slided from top
        EndGameUIAnimator.SetBool("isEndOfRound", true);
        cameraAnimator.Play("EndOfRound");
        cameraAnimator.SetBool("isEndOfRound", true);
        
        totalNutValue = currentRunData.nutsCollectedValue * nutMod;
        displayedNutValue = 0;
        bool hasRewardedAd = WatchAdUtil.CanWatchRewardAd();
        hasWatchedAd = !hasRewardedAd;
        watchAdButton.enabled = hasRewardedAd;
        
        // Re-arms the panel so quit, ad and play input work again after a previous round set
        // disabled.
        disabled = false;

        StartCoroutine(AnimateEndGamePanel(missionDisplays));
    }
    #endregion Public Methods
    #region Private Methods
    private IEnumerator AnimateEndGamePanel(List<MissionDisplay> missionDisplays)
    {
        // Ad availability is sampled here and checked again after the mission bars, to decide
        // whether the ad foldout appears.
        bool rewardWasAvailableOnOpen = WatchAdUtil.CanWatchRewardAd();

        yield return null;

        MainMenuScene.Instance.PlayerManager.PlayerAnimator.SetBool("injured", true);
        // Holds for 1.5 s plus waitTime so the injured animation plays before the numbers start.
        yield return new WaitForSeconds(1.5f);
        yield return new WaitForSeconds(waitTime);

        // The first tween shows the raw nut count before any multiplier.
        yield return StartCoroutine(SetDisplayedNutValue(currentRunData.nutsCollectedValue, nutChainSfx));

        // With nutMod 2 and 40 nuts the counter goes 0→40, then 40→80. With nutMod 1 or no nuts it
        // stays at the raw count, which then equals totalNutValue.
        if (nutMod > 1 && currentRunData.nutsCollectedValue > 0)
        {
            yield return new WaitForSeconds(punchTime * 0.2f);
            yield return StartCoroutine(SetDisplayedNutValue(totalNutValue, nutDoubleSfx));
            yield return new WaitForSeconds(waitTime);
        }
        else
        {
            yield return new WaitForSeconds(waitTime);
        }

        // The chain sound runs for the same numberTime as the distance tween, so the two end
        // together.
        if (null != distanceChainSfx)
        {
            distanceChainSfx.Play(currentRunData.distance, numberTime, false);
        }
        yield return CoroutineUtil.TweenNumberText(distanceTextField, 0, currentRunData.distance, numberTime, EaseType.Linear, "{0:N0}m");
        iTween.PunchScale(
            distanceTextField.gameObject,
            punchAmount,
            punchTime
        );

        // Confetti systems are used round-robin: with 2 systems, the first, second and third
        // finished missions use 0, 1, 0.
        int confettiIndex = 0;
        foreach (MissionDisplay display in missionDisplays)
        {
            // Missions with no progress to show are skipped with no wait.
            if (true == display.NeedsProgressBarFill())
            {
                AudioManager.PlayAudio(goalFillSfx);
                // Get and wait for the result. If we had a negative transform or other tween to do, here's where we would be starting it and waiting for the longer of two things to finish.
                yield return new WaitForSeconds(display.AnimateProgressBar());
                // Confetti plays only when the bar fill completed the mission; the length check
                // keeps an empty array from being indexed.
                if (true == display.CheckFinishedState() && 0 < missionConfetti.Length)
                {
                    AudioManager.PlayAudio(goalFinishedSfx);
                    missionConfetti[confettiIndex].Play(true);
                    ++confettiIndex;
                    if (confettiIndex >= missionConfetti.Length)
                    {
                        confettiIndex = 0;
                    }
                }
                yield return new WaitForSeconds(waitTime);
            }
        }

        bool rewardIsAvailable = WatchAdUtil.CanWatchRewardAd();
        // The foldout is offered only when nuts were collected and CanWatchRewardAd gives the same
        // answer now as when the coroutine started.
        bool allowAd = 0 < currentRunData.nutsCollectedValue && rewardWasAvailableOnOpen == rewardIsAvailable;
        EndGameUIAnimator.SetBool("AdWatchable", allowAd);
        if (allowAd)
        {
            AudioManager.PlayAudio(watchAdFoldoutSfx, watchAdFoldoutDelay);
        }
    }
    
    /// <summary>
    /// Starts the optional chain sound and a linear text tween of numberTime seconds from
    /// displayedNutValue to targetValue, then punches the text scale. Storing targetValue only
    /// after the tween is what lets the next call continue from it.
    /// </summary>
    private IEnumerator SetDisplayedNutValue(int targetValue, PlayChainSFX chainSFX)
    {
        if (null != chainSFX)
        {
            chainSFX.Play(targetValue, numberTime, false);
        }
        yield return CoroutineUtil.TweenNumberText(nutsCollected, displayedNutValue, targetValue, numberTime, EaseType.Linear, "{0:N0}");
        iTween.PunchScale(
            nutsCollected.gameObject,
            punchAmount,
            punchTime
        );
        displayedNutValue = targetValue;
    }
    
    public void OnReplayClicked()
    {
        GameManager.Instance.Replay();
    }

    public void OnQuitClicked()
    {
        // The disabled guard makes a second quit, or a quit after Play, do nothing.
        if (false == disabled)
        {
            EndGameUIAnimator.SetBool("AdWatchable", false);
            EndGameUIAnimator.SetBool("isEndOfRound", false);
            cameraAnimator.SetBool("isEndOfRound", false);
            disabled = true;
            // The menu switch waits transitionDelay so the panel and camera can animate out first.
            StartCoroutine(TransitionToMainMenuDelay());
        }
    }

    private IEnumerator TransitionToMainMenuDelay()
    {

        yield return new WaitForSeconds(transitionDelay);
        GameScene.Instance.ReturnToMenu(false);
    }

    public void WatchAd()
    {
        // Ignored after a successful view, when no ad was available at Open, or once the panel is
        // disabled.
        if (false == hasWatchedAd && false == disabled)
        {
            GameManager.Instance.AdManager.WatchAd(AdRewardType.Nuts, totalNutValue, OnAdFinished);
        }
    }

    private void OnAdFinished(bool success)
    {
        // A failed ad leaves hasWatchedAd false, so the button and foldout stay active for another
        // try.
        hasWatchedAd = success;
        watchAdButton.enabled = !hasWatchedAd;
        EndGameUIAnimator.SetBool("AdWatchable", !hasWatchedAd);
        twoTimesIndicator.SetActive(hasWatchedAd);
        if (true == success)
        {
            // Adds the multiplied total again on top of what is shown, e.g. 80 becomes 160.
            StartCoroutine(SetDisplayedNutValue(displayedNutValue + totalNutValue, nutChainSfx));
            AudioManager.PlayAudio(watchAdFinishedSfx);
        }
    }

    /// <summary>
    /// Hands off to the replay camera after the player's BreakFreeTime and closes the panel. It
    /// also sets disabled, which MainMenuScene reads to ignore further play clicks.
    /// </summary>
    public void OnPlayButtonClicked()
    {
        // Trigger the replay camera after a delay to give the player time to animate
        Invoke(
            nameof(TriggerReplayCamera), 
            MainMenuScene.Instance.PlayerManager.PlayerEntity.BreakFreeTime);

        EndGameUIAnimator.SetBool("isEndOfRound", false);
        disabled = true;
    }

    private void TriggerReplayCamera()
    {
        cameraAnimator.SetTrigger("startGame");
    }
    #endregion Private Methods
}
