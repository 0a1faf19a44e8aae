/*
 * Settings panel. Init subscribes the four volume sliders once; Open refreshes them from the audio
 * manager, raises the panel animator and stores a close callback. Close saves PlayerPrefs, lowers
 * the panel and runs the callback once. Reset asks for confirmation through the main menu popup;
 * on Ok it resets player data, closes the current game state and reopens the main menu. The other
 * buttons toggle VR or sign out of Google Play Games.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{
    [SerializeField] private CanvasGroupFade fadeIn = null;
    [SerializeField] private CanvasGroupFade fadeOut = null;

    [SerializeField] private VolumeSetting masterVolumeSlider = null;
    [SerializeField] private VolumeSetting musicVolumeSlider = null;
    [SerializeField] private VolumeSetting sfxVolumeSlider = null;
    [SerializeField] private VolumeSetting ambientVolumeSlider = null;

    [SerializeField] private Animator panelAnimator = null;

    /// <summary>
    /// Cleared after it runs, so a second Close does not call it again.
    /// </summary>
    private Action onClose;

	public void Init()
    {
        masterVolumeSlider.Init();
        musicVolumeSlider.Init();
        sfxVolumeSlider.Init();
        ambientVolumeSlider.Init();
    }
    
    public void Open(Action onClose)
    {
        masterVolumeSlider.Refresh();
        musicVolumeSlider.Refresh();
        sfxVolumeSlider.Refresh();
        ambientVolumeSlider.Refresh();

        if(null != panelAnimator)
        {
            panelAnimator.SetBool("settingsOn", true);
        }

        this.onClose = onClose;
    }

    public void Close()
    {
        PlayerPrefs.Save();
        
        if(null != panelAnimator)
        {
            panelAnimator.SetBool("settingsOn", false);
        }
        
        if(null != onClose)
        {
            onClose();
            onClose = null;
        }
    }

    public void VrButtonClicked()
    {
        ObleDor.Core.Data.Singleton<GameManager>.Instance.VRManager.ToggleVRMode();
    }

    public void SignOutClicked()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
    }
    
    public void Reset()
    {
        // OnReset runs only for the Ok choice; the cancel callback is null.
        ObleDor.Core.Data.Singleton<MainMenuScene>.Instance.ConfirmationPopup.AddMessage(
            "Reset Account?", 
            "Are you sure you want to reset your account? This can not be undone.",
            ConfirmationPopup.MessageType.OkCancel,
            OnReset,
            null,
            "Ok",
            "Nope"
        );
    }
    
    private void OnReset()
    {
        ObleDor.Core.Data.Singleton<GameManager>.Instance.ResetPlayerData();
		ObleDor.Core.Data.Singleton<GameManager>.Instance.GameStateController.CloseState ();
        ObleDor.Core.Data.Singleton<GameManager>.Instance.OpenMainMenu(MainMenuStateType.Default);
    }
    
    
    /// <summary>
    /// Toggles VR only when VR is already on, or when the sliders sit exactly at master 0, music 1,
    /// sfx 0 and ambient 1.
    /// </summary>
    public void DebugClicked()
    {
        if ((GvrViewer.Exists && GvrViewer.Instance.VRModeEnabled)
            || (0 == masterVolumeSlider.Value
                && 1 == musicVolumeSlider.Value
                && 0 == sfxVolumeSlider.Value
                && 1 == ambientVolumeSlider.Value))
        {
            ObleDor.Core.Data.Singleton<GameManager>.Instance.VRManager.ToggleVRMode();
        }
    }
}
