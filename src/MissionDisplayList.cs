/*
 * Builds the mission board from display cells taken from a ContentPopulator. Refresh shows the
 * player's active missions without animation and runs on enable when refreshOnEnable is set.
 * EnqueueMissionList shows the run's finished missions followed by the active ones, prepared for
 * animation, and returns the displays in that order. HideMissions and ShowMissions drive the board
 * animator's Active bool, and hiding deactivates the object after transitionDelay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ObleDor.Core.Data;
using ObleDor.Core.UI;

public class MissionDisplayList : MonoBehaviour
{
    [SerializeField] public ContentPopulator displayPopulator = null;
    [SerializeField] public Animator missionBoardAnimator = null;

    [SerializeField] private bool refreshOnEnable = true;

    [SerializeField] private float transitionDelay = 0.5f;
    
    /// <summary>
    /// Cleared together with the populator on each rebuild, so it holds only the latest displays;
    /// EnqueueMissionList returns this same list, not a copy.
    /// </summary>
    private List<MissionDisplay> listedMissions = new List<MissionDisplay>();

    void OnEnable ()
    {
        if(refreshOnEnable)
        {
            Refresh();
        }
    }

    public void Refresh()
    {
        List<ActiveMissionData> currentMissions = Singleton<GameManager>.Instance.PlayerData.activeMissions;

        // Both are cleared before DisplayList, so the list and the populator's cells start empty
        // together.
        displayPopulator.Clear();
        listedMissions.Clear();

        DisplayList(currentMissions, false);
    }
    
    public List<MissionDisplay> EnqueueMissionList()
    {
        List<ActiveMissionData> currentMissions = Singleton<GameManager>.Instance.PlayerData.activeMissions;
        List<ActiveMissionData> finishedMissions = Singleton<GameManager>.Instance.RunManager.finishedMissions;

        displayPopulator.Clear();
        listedMissions.Clear();

        DisplayList(finishedMissions, true);
        DisplayList(currentMissions, true);

        return listedMissions;
    }

    void DisplayList(List<ActiveMissionData> missions, bool animate)
    {
        ActiveMissionData mission = null;
        for(int i = 0; i < missions.Count; ++i)
        {
            MissionDisplay display = displayPopulator.Get<MissionDisplay>();
            mission = missions[i];

            display.gameObject.SetActive(true);
            // The Refresh result is ignored, so a mission without objective data still adds an
            // active display to the list.
            display.Refresh(mission, animate);
            
            listedMissions.Add(display);
        }
    }

    public void SetActive(bool active)
    {
        if(active)
        {
            this.ShowMissions();
        }
        else
        {
            this.HideMissions();
        }
    }
    
    public void HideMissions()
    {
        if (gameObject.activeSelf)
        {
            if(null != missionBoardAnimator)
            {
                missionBoardAnimator.SetBool("Active", false);
                
                // Stopping first restarts the delay, so repeated hides leave one pending disable.
                StopCoroutine("DelayDisable");
                StartCoroutine("DelayDisable");
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void ShowMissions()
    {
        // Only an inactive board is activated and animated in; on a board that is already active
        // this does nothing.
        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            
            if(null != missionBoardAnimator)
            {
                missionBoardAnimator.SetBool("Active", true);
            }
        }
    }
    
    private IEnumerator DelayDisable()
    {
        yield return new WaitForSeconds(transitionDelay);
        this.gameObject.SetActive(false);
    }
}
