/*
 * UI state wrapping the settings menu. Opening raises the camera and panel bools and opens the
 * menu with ReturnToMainMenu as its close callback; that callback lowers the bools and loads the
 * mainMenu state after delayClose seconds.
 */
using UnityEngine;
using ObleDor.Math;

public class SettingsMenuState : UIState
{
    [SerializeField] private SettingsMenu settingsMenu = null;
    
    [SerializeField] private Animator cameraAnimator = null;
    [SerializeField] private Animator panelAnimator = null;

    [SerializeField] private float delayClose = 0.5f;

    protected override void OnInit()
    {
        base.OnInit();
        settingsMenu.Init();
    }
    
    protected override void UiOpened()
    {
        cameraAnimator.SetBool("isEndOfRound", true);
        panelAnimator.SetBool("settingsOn", true);
        settingsMenu.Open(ReturnToMainMenu);
    }

    private void ReturnToMainMenu()
    {
        cameraAnimator.SetBool("isEndOfRound", false);
        panelAnimator.SetBool("settingsOn", false);
        // Invoke looks the method up by name, so this string must match LoadMainMenuState.
        Invoke("LoadMainMenuState", delayClose);
    }
    
    private void LoadMainMenuState()
    {
        StateController.LoadState("mainMenu");
    }
}
