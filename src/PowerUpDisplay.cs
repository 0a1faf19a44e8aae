/*
 * Countdown bar for a timed power-up. Open fixes the start, end, running-out and end-animation
 * times from the effect length. Update moves the fill and colour marker by elapsed time, fires the
 * HUD animator cues and deactivates the object once the end time passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpDisplay : MonoBehaviour
{

    #region Public Data Members
    [SerializeField]
    private Image boostFill;
    private float fillAmount;
    [SerializeField]
    private Animator hudAnimator;
    [SerializeField]
    [Range(0,1)] private float runningOutRatio = 0.3f;
    [SerializeField]
    private RectTransform boostColor;
    [SerializeField]
    private Vector2 startPos;
    [SerializeField]
    private Vector2 endPos;
    [SerializeField]
    private float endAnimLength = 0.25f;

    #endregion Public Data Members


    #region Private And Protected Data Members

    private float endTime;
    private float startTime;
    private float runningOutTime;
    private float endAnimTime;
    private bool runningOutFlagSet;

    #endregion Private And Protected Data Members



    #region Public And Protected Methods

    public bool InUse
    {
        get { return gameObject.activeSelf; }
    }

    public void Open(float time, string effectName)
    {
        gameObject.SetActive(true);
        hudAnimator.SetBool("PowerUpActive", true);
        
        startTime = Time.time;
        endTime = startTime + time;
        // With time 10 at Time.time 100 and ratio 0.3, endTime is 110 and running-out fires at
        // 107. With endAnimLength 0.25, the end animation starts at 109.75.
        runningOutTime = endTime - (time * runningOutRatio);
        endAnimTime = endTime - endAnimLength;
        runningOutFlagSet = false;
    }


    private void Update()
    {
        float currentTime = Time.time;

        if (currentTime > endTime)
        {
            Close();
            return;
        }

        // InverseLerp clamps to 0–1. At 105 in the example percentDone is 0.5, so the fill is half
        // and the marker sits halfway from startPos to endPos.
        float percentDone = Mathf.InverseLerp(startTime, endTime, currentTime);

        fillAmount = 1.0f - percentDone;

        boostFill.fillAmount = fillAmount;

        boostColor.anchoredPosition = Vector2.Lerp(startPos, endPos, percentDone);

        // The flag limits the running-out trigger to once per Open.
        if (runningOutFlagSet == false && currentTime >= runningOutTime)
        {
            hudAnimator.SetTrigger("PowerRunningOut");
            runningOutFlagSet = true;
        }

        // From endAnimTime on, the bool is set false every frame until Close deactivates the
        // object.
        if (currentTime >= endAnimTime)
        {
            hudAnimator.SetBool("PowerUpActive", false);
        }

    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    #endregion Public And Protected Methods
}
