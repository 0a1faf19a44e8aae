/*
 * Main menu UI state. Opening it sets the menu animator's inMainMenu bool and shows the play
 * button and mission list. The play, store and settings handlers clear that bool and set a
 * disabled flag; store and settings also hide the play button and missions, then load the named
 * state through the StateController after transitionDelay. The VR, achievements and leaderboards
 * buttons forward to the GameManager or to Unity's Social API, starting authentication first when
 * the user is not signed in.
 */
using UnityEngine;
using System.Collections;
using ObleDor.Core.Data;

public class MainMenuUiState : UIState
{
    [SerializeField] private Animator cameraAnimator = null;
    [SerializeField] private Animator mainMenuAnimator = null;

    [SerializeField] private float transitionDelay = 0.5f;
    
    /// <summary>
    /// Stops a second store or settings click from starting another transition; it is reset each
    /// time the UI opens.
    /// </summary>
    private bool disabled;
    public bool Disabled { get { return disabled; } }

    protected override void UiOpened()
    {
        base.UiOpened();
        disabled = false;
        mainMenuAnimator.SetBool("inMainMenu", true);
        
        Singleton<MainMenuScene>.Instance.ShowPlayButton();
        Singleton<MainMenuScene>.Instance.MissionDisplayList.ShowMissions();
    }

    public void OnPlayButtonClicked()
    {
        // Not guarded by the disabled flag, and it starts no state change here.
        cameraAnimator.SetTrigger("startGame");
        mainMenuAnimator.SetBool("inMainMenu", false);
        disabled = true;
    }

    public void StoreButtonClicked()
    {
        if (!disabled)
        {
            mainMenuAnimator.SetBool("inMainMenu", false);
            disabled = true;
            
            Singleton<MainMenuScene>.Instance.HidePlayButton();
            Singleton<MainMenuScene>.Instance.MissionDisplayList.HideMissions();
            StartCoroutine(transition("store"));
        }

    }

    public void SettingsButtonClicked()
    {
        if (!disabled)
        {
            mainMenuAnimator.SetBool("inMainMenu", false);
            disabled = true;
            
            Singleton<MainMenuScene>.Instance.HidePlayButton();
            Singleton<MainMenuScene>.Instance.MissionDisplayList.HideMissions();
            StartCoroutine(transition("settings"));
        }
    }
    
    private IEnumerator transition(string stateName)
    {
        // Delays the state load so the menu animator has transitionDelay seconds after inMainMenu
        // is cleared.
        yield return new WaitForSeconds(transitionDelay);
        StateController.LoadState(stateName);
    }

    public void VrButtonClicked()
    {
        Singleton<GameManager>.Instance.VRManager.ToggleVRMode();
    }

    public void AchievementsClicked()
    {
        // When the user is not signed in, this click only starts authentication and shows no UI.
        if (UnityEngine.Social.localUser.authenticated)
        {
            UnityEngine.Social.ShowAchievementsUI();
        }
        else
        {
            Singleton<GameManager>.Instance.AuthenticateSocial();
        }
    }

    public void LeaderboardsClicked()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            UnityEngine.Social.ShowLeaderboardUI();
        }
        else
        {
            Singleton<GameManager>.Instance.AuthenticateSocial();
        }
    }
}
