/*
 * Tweens a CanvasGroup's alpha between 0 and 1 with iTween's ValueTo, which reports each step to
 * OnFadeCanvasGroup and the end to OnFadeCanvasGroupComplete by method name. FadeIn and FadeOut
 * each stop any tween on this object and snap alpha to their start value. They then record the
 * direction and callback that the completion handler reads. Fade only picks between the two. If no
 * group is assigned, Awake takes the one on this object.
 */
using UnityEngine;

public class CanvasGroupFade : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private CanvasGroup targetFadeCanvasGroup = null;

    [SerializeField]
    private iTween.EaseType fadeOutEaseType;

    [SerializeField]
    private float fadeOutTime = 0.5f;

    [SerializeField]
    private iTween.EaseType fadeInEaseType = iTween.EaseType.easeOutQuad;

    [SerializeField]
    private float fadeInTime = 0.5f;

    /// <summary>
    /// When true, iTween runs the fade in real time, so it still plays while Time.timeScale is 0.
    /// </summary>
    [SerializeField]
    private bool ignoreTimeScale = true;

    /// <summary>
    /// Direction of the most recent fade; the completion handler uses it to pick the exact end
    /// alpha of 1 or 0.
    /// </summary>
    private bool fadeIn = true;
    /// <summary>
    /// Holds only the latest fade's callback; starting a new fade replaces it, so an interrupted
    /// fade's callback is never run.
    /// </summary>
    private System.Action onFinish = null;
    #endregion

    #region Accessors

    public CanvasGroup TargetFadeCanvasGroup { get { return targetFadeCanvasGroup; } set { targetFadeCanvasGroup = value; } }
    public float FadeOutTime { get { return fadeOutTime; } set { fadeOutTime = value; } }
    public iTween.EaseType FadeOutEaseType { get { return fadeOutEaseType; } set { fadeOutEaseType = value; } }
    public float FadeInTime { get { return fadeInTime; } set { fadeInTime = value; } }
    public iTween.EaseType FadeInEaseType { get { return fadeInEaseType; } set { fadeInEaseType = value; } }
    #endregion

    #region Monobehavior Events

    void Awake()
    {
        if(null == targetFadeCanvasGroup)
        {
            targetFadeCanvasGroup = GetComponent<CanvasGroup>();
        }
    }
    #endregion

    #region Helper Methods

    /// <summary>
    /// Sets the alpha
    /// </summary>
    public void SetAlpha(float alpha)
    {
        if (null != targetFadeCanvasGroup)
        {
            targetFadeCanvasGroup.alpha = alpha;
        }
    }

    /// <summary>
    /// Fade the canvas group.
    /// </summary>
    public void Fade(bool fadeIn, System.Action onFinish = null)
    {
        if (fadeIn)
        {
            FadeIn(onFinish);
        }

        else
        {
            FadeOut(onFinish);
        }
    }

    /// <summary>
    /// Fades the canvas group out
    /// </summary>
    public void FadeOut(System.Action onFinish = null)
    {
        // Stops every iTween on this GameObject, not only fades, so an interrupted fade never
        // reaches its completion handler.
        iTween.Stop(this.gameObject);

        // The return comes after Stop, so with no group a running tween still ends and onFinish is
        // not called.
        if (null == targetFadeCanvasGroup)
            return;
        
        targetFadeCanvasGroup.alpha = 1.0f;

        iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", 1.0f,
                "to", 0.0f,
                "time", fadeOutTime,
                "easetype", fadeOutEaseType,
                "onupdate", "OnFadeCanvasGroup",
                "oncomplete", "OnFadeCanvasGroupComplete",
                "ignoretimescale", ignoreTimeScale));

        fadeIn = false;
        this.onFinish = onFinish;
    }

    /// <summary>
    /// Fades the canvas group in
    /// </summary>
    public void FadeIn(System.Action onFinish = null)
    {
        iTween.Stop(this.gameObject);

        if (null == targetFadeCanvasGroup)
            return;

        targetFadeCanvasGroup.alpha = 0.0f;

        iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", 0.0f,
                "to", 1.0f,
                "time", fadeInTime,
                "easetype", fadeInEaseType,
                "onupdate", "OnFadeCanvasGroup",
                "oncomplete", "OnFadeCanvasGroupComplete",
                "ignoretimescale", ignoreTimeScale));

        fadeIn = true;
        this.onFinish = onFinish;
    }

    /// <summary>
    /// Called as the fade is updated
    /// </summary>
    void OnFadeCanvasGroup(float v)
    {
        if (null != targetFadeCanvasGroup)
        {
            targetFadeCanvasGroup.alpha = v;
        }
    }

    /// <summary>
    /// Called after the fade has completed
    /// </summary>
    void OnFadeCanvasGroupComplete()
    {
        if (null != targetFadeCanvasGroup)
        {
            // Forces the exact end value for the recorded direction, whatever value the last eased
            // update step produced.
            targetFadeCanvasGroup.alpha = fadeIn ? 1.0f : 0.0f;
        }

        if (null != onFinish)
        {
            onFinish();
        }
    }
    #endregion
}
