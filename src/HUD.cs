/*
 * Shows the live distance and nut count during a run, and opens the power-up timer when an effect
 * starts. Update polls GameManager's current run data each frame and rewrites a text only when its
 * value differs from the cached copy taken in Start. Open and Close fade the panel through an
 * optional CanvasGroupFade. Close stores a callback that Hide runs after the fade-out, or at once
 * when there is no fade.
 */
using UnityEngine;
using TMPro;
using ObleDor.Core.Data;
using System;

public class HUD : MonoBehaviour
{
    #region Serialized Fields

    [SerializeField]
    private CanvasGroupFade canvasFade;
    [SerializeField]
    private TextMeshProUGUI distanceTextField;
    [SerializeField]
    private TextMeshProUGUI nutsCollected;
    [SerializeField]
    private PowerUpDisplay powerUpDisplay;

    #endregion Serialized Fields

    #region Fields

    private RunData currentRunData;
    /// <summary>
    /// Last values written to the texts, compared each frame to skip needless string formatting.
    /// </summary>
    private int currentDistance;
    private int currentNuts;

    private Action onHide;

    #endregion Fields

    #region Properties

    public RectTransform NutsTextTransform => nutsCollected.rectTransform;

    #endregion Properties

    #region Private

    private void Start()
    {
        currentRunData = GameManager.Instance.CurrentRunData;
        currentDistance = currentRunData.distance;
        currentNuts = currentRunData.nutsCollectedValue;

        distanceTextField.text = TextUtil.GetDistanceString(currentRunData.distance);
        GameManager.EventManager.AddListener<EffectEvent>(OnEffect);
    }

    private void OnDestroy()
    {
        if (GameManager.IsActive)
        {
            GameManager.EventManager.RemoveListener<EffectEvent>(OnEffect);
        }
    }

    private void Update()
    {
        if (currentDistance != currentRunData.distance)
        {
            distanceTextField.text = TextUtil.GetDistanceString(currentRunData.distance);
            currentDistance = currentRunData.distance;
        }

        if (currentNuts != currentRunData.nutsCollectedValue)
        {
            nutsCollected.text = string.Format("{0:N0}", currentRunData.nutsCollectedValue);
            currentNuts = currentRunData.nutsCollectedValue;
        }
    }

    public void Open()
    {
        // Opening an already active HUD does nothing, so its fade is not restarted.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            if (null != canvasFade)
            {
                canvasFade.FadeIn(null);
                canvasFade.TargetFadeCanvasGroup.interactable = true;
            }
        }
    }

    public void Close(Action onHide = null)
    {
        // Only the latest callback is kept; a second Close before the first fade ends replaces it.
        this.onHide = onHide;

        if (null != canvasFade)
        {
            canvasFade.FadeOut(Hide);
            // Input is turned off as soon as the fade-out begins, not when it ends.
            canvasFade.TargetFadeCanvasGroup.interactable = false;
        }
        else
        {
            Hide();
        }
    }

    private void Hide()
    {
        gameObject.SetActive(false);

        if (null != onHide)
        {
            onHide();
        }
    }

    public void OnPauseClicked()
    {
        GameScene.Instance.PauseGame();
    }

    private void OnEffect(EffectEvent ev)
    {
        // The timer opens only for a starting effect that uses the display, and only when no timer
        // is already showing, so an overlapping effect does not reset it.
        if (ev.started && !powerUpDisplay.InUse && ev.effect.UseDisplay)
        {
            powerUpDisplay.Open(ev.effect.Length, ev.effect.EffectName);
        }
    }
    #endregion Private
}
