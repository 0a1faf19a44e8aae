/*
 * Shows one active mission. Refresh fills the title, description and points text, resets the
 * animator to its intro state, and sets the progress bar either to zero for a later animation or
 * straight to the mission's progress. AnimateProgressBar then raises the selected bool, eases the
 * bar from zero to the progress over progressTime, lowers the bool, and returns how long the
 * caller should wait. OnFinishedAnim, called from MissionAnimEnded, hides the display. Refresh
 * must run first, because the later methods read the stored mission.
 */
using UnityEngine;
using TMPro;
using ObleDor.Math;

public class MissionDisplay : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI titleTextField = null;
    [SerializeField] private TextMeshProUGUI descriptionTextField = null;
    [SerializeField] private TextMeshProUGUI neededPointsTextField = null;
    [SerializeField] private TextMeshProUGUI currentPointsTextField = null;
    [SerializeField] private TextMeshProUGUI pointsTextField = null;

    /// <summary>
    /// Seconds the bar takes to fill; zero or less makes AnimateProgressBar skip the animation and
    /// return 0.
    /// </summary>
    [SerializeField] private float progressTime;

    [SerializeField] private ProgressFillDisplay fillDisplay = null;

    [SerializeField] private string pointsTextFormat = "{0}/{1}";

    [SerializeField] private string finishedTrigger = string.Empty;
    [SerializeField] private string introState = "mainMenu_MissionList_Default";
    [SerializeField] private string selectedBool = "selected";
    [SerializeField] private float selectedTransitionTime = 0.25f;

    [SerializeField] private Animator targetAnimator = null;

    private ActiveMissionData mission = null;

    void OnValidate()
    {
        if(null == targetAnimator)
        {
            targetAnimator = GetComponent<Animator>();
        }
    }
    
    public bool Refresh(ActiveMissionData activeMissionData, bool animate)
    {
        // Stops any pending invoke and iTween on this object, so a display refreshed again does
        // not keep animating the earlier mission.
        CancelInvoke("AnimateProgressBar");
        iTween.Stop(base.gameObject);
        
        // Missing data clears the stored mission and returns false; the GameObject is left as it
        // is.
        if(null == activeMissionData || (null == activeMissionData.ObjectiveData))
        {
            mission = null;
            return false;
        }

        mission = activeMissionData;

        if (null != targetAnimator)
        {
            // Rebind resets the animator's parameters, such as the selected bool, before the intro
            // state plays.
            targetAnimator.Rebind();
            targetAnimator.Play(introState);
        }
        
        if(null != titleTextField)
        {
            titleTextField.text = mission.ObjectiveData.title;
        }
        
        if(null != descriptionTextField)
        {
            descriptionTextField.text = mission.ObjectiveData.description;
        }
        
        if(null != neededPointsTextField)
        {
            neededPointsTextField.text = mission.GetNeededPointsString();
        }
        
        if(null != currentPointsTextField)
        {
            currentPointsTextField.text = mission.GetCurrentPointsString();
        }

        if (null != pointsTextField)
        {
            pointsTextField.text = string.Format(
                pointsTextFormat,
                mission.GetCurrentPointsString(),
                mission.GetNeededPointsString()
            );
        }

        if(null != fillDisplay)
        {
            // An animated refresh starts at zero so AnimateProgressBar can fill up from there.
            if(animate)
            {
                SetProgressFill(0);
            }
            else
            {
                SetProgressFill(mission.Progress);
            }
        }
        
        if (false == animate && null != fillDisplay)
        {
            SetProgressFill(mission.Progress);
        }
        
        return true;
    }
    
    public bool NeedsProgressBarFill()
    {
        // True only above 1% progress; for example, 0.005 returns false.
        return (0.01f < mission.Progress);
    }

    public float AnimateProgressBar()
    {
        // A finished mission is animated even at zero progress, so its sequence still plays.
        bool noProgress = (0 == mission.Progress) && false == mission.IsFinished;
        if(null != fillDisplay && 0 < progressTime && false == noProgress)
        {
            StartCoroutine(_AnimateProgressBar());
            
            if(mission.IsFinished)
            {
                // With progressTime 1 and selectedTransitionTime 0.25, a finished mission returns
                // 1.25, leaving out the trailing deselect wait, while an unfinished one returns
                // 1.5 to cover both waits.
                return progressTime + selectedTransitionTime;
            }
            else
            {
                return progressTime + (selectedTransitionTime * 2);
            }
        }
        
        return 0;
    }
    
    private System.Collections.IEnumerator _AnimateProgressBar()
    {
        targetAnimator.SetBool(selectedBool, true);

        yield return new WaitForSeconds(selectedTransitionTime);
        
        float t = 0;
        
        while(t < progressTime)
        {
            // t / progressTime climbs toward 1, but the loop can end before reaching it, so the
            // exact progress is set after the loop.
            SetProgressFill(Ease.EaseLinear(0, mission.Progress, t / progressTime));
            yield return null;
            t += Time.deltaTime;
        }
        
        SetProgressFill(mission.Progress);

        targetAnimator.SetBool(selectedBool, false);

        yield return new WaitForSeconds(selectedTransitionTime);
    }
    
    private void SetProgressFill(float value)
    {
        fillDisplay.SetProgressFill(value);
    }

    public bool CheckFinishedState()
    {
        if(mission.IsFinished && null != targetAnimator)
        {
            targetAnimator.SetTrigger(finishedTrigger);
        }

        // Reports the finished state even when there is no animator to trigger.
        return mission.IsFinished;
    }

    public void OnFinishedAnim()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The mission's reward, or 0 when Refresh left no mission.
    /// </summary>
    public int NutValue()
    {
        if(null == mission)
        {
            return 0;
        }

        return mission.MissionData.reward;
    }
}
