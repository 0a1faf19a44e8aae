/*
 * Holds the references of the game scene and handles its pause, settings, quit and game over
 * flows. Pause and resume switch the scene's own state controller and send run events on the
 * scene's own event manager, which is separate from the static one on GameManager. Quitting and
 * game over both go through GameManager.RunFinished, so the run is saved before the main menu or
 * end screen appears. Player effects are looked up by name in the effect library and given to the
 * player entity.
 */
using UnityEngine;
using System.Collections;
using FenvoTro.Core.Event;
using ObleDor.Core.Data;
using ObleDor.Audio;

public class GameScene : Singleton<GameScene>
{
    [SerializeField]
    StateController stateController;

    [SerializeField]
    GameLevelManager gameLevelManager;

    [SerializeField]
    PlayerManager playerManager;

    [SerializeField]
    HUD hud;

    [SerializeField]
    EndGameMenu endGameMenu;

    [SerializeField]
    PauseMenu pauseMenu;

    [SerializeField]
    SettingsMenu settingsMenu;

    [SerializeField]
    SyncedRotationMaster syncedRotationMaster;

    [SerializeField]
    CameraController cameraController;

    [SerializeField]
    GamePlayEffectLibrary effectLibrary;

    [SerializeField]
    WindController windController;

    [SerializeField]
    AudioAsset gameOverSfx;

    [SerializeField]
    MusicPlayer endMusicPlayer;

    EventManager eventManager;

    #region Properties

    public StateController StateController { get { return stateController; } }
    public GameLevelManager GameLevelManager { get { return gameLevelManager; } }
    public PlayerManager PlayerManager { get { return playerManager; } }
    public HUD Hud { get { return hud; } }
    public EndGameMenu EndGameMenu { get { return endGameMenu; } }
    public PauseMenu PauseMenu { get { return pauseMenu; } }
    public SettingsMenu SettingsMenu { get { return settingsMenu; } }
    public SyncedRotationMaster SyncedRotationMaster { get { return syncedRotationMaster; } }
    public CameraController CameraController { get { return cameraController; } }
    public GamePlayEffectLibrary EffectLibrary { get { return effectLibrary; } }

    public EventManager EventManager
    {
        get { return eventManager; }
    }

    public WindController WindController
    {
        get { return windController; }
    }


    #endregion

    /// <summary>
    /// GameManager may be missing, for example when this scene is played on its own, so the VR
    /// target is set only when an instance exists.
    /// </summary>
    protected override void Init()
    {
        GameValidator.Validate(GameValidator.Mode.Game);
        eventManager = new EventManager();

        if (null != GameManager.Instance)
        {
            GameManager.Instance.VRManager.Target = cameraController.transform;
        }

        settingsMenu.Init();
    }

    public void IntroFinished()
    {
        eventManager.SendEvent(RunEventList.IntroFinished);
    }

    #region  Pause Menu

    /// <summary>
    /// The state is switched before the event goes out, so listeners see the pause or play state
    /// already active.
    /// </summary>
    public void PauseGame()
    {
        stateController.LoadState("pause");
        eventManager.SendEvent(RunEventList.Pause);
    }

    public void ResumeGame()
    {
        stateController.LoadState("play");
        eventManager.SendEvent(RunEventList.Resume);
    }

    // Back to main menu

    public void ReturnToMenu(bool animate = false)
    {
        // Without animation the menu opens at once and the run is not recorded here. With
        // animation the run is recorded as "Quit", which saves it but sends no analytics, and the
        // loading screen opens with no load check before moving to the menu.
        stateController.CloseState();
        if (!animate)
        {
            GameManager.Instance.OpenMainMenu(MainMenuStateType.EndGame);
        }
        else
        {
            // Do analytics
            GameManager.Instance.RunFinished("Quit");

            // Transition out.
            GameManager.Instance.LoadingScreen.Open(null, Transition);
        }
    }

    void Transition()
    {
        // Ensure that the required elements are in place.
        StartCoroutine(_Transition());
    }

    IEnumerator _Transition()
    {
        yield return new WaitForEndOfFrame();
        GameManager.Instance.OpenMainMenu(MainMenuStateType.EndGame);
    }
    #endregion

    /// <summary>
    /// The run is recorded and saved before effects stop and the end state loads; the end music
    /// player is optional and may be left unset.
    /// </summary>
    public void GameOver(string killSource)
    {
        GameManager.Instance.RunFinished(killSource);
        effectLibrary.Stop();
        stateController.LoadState("end");
        AudioManager.PlayAudio(gameOverSfx);
        if (null != endMusicPlayer)
        {
            endMusicPlayer.Play();
        }
    }

    #region Player Effect API

    /// <summary>
    /// Unknown effect names are ignored without any error.
    /// </summary>
    public void GivePlayerEffect(string effectName)
    {
        GamePlayEffect effect;
        if (effectLibrary.GetEffect(effectName, out effect))
        {
            playerManager.PlayerEntity.GiveEffect(effect);
        }
    }

    public void GivePlayerEffect (GamePlayEffect effect)
    {
        if (null != effect)
        {
            playerManager.PlayerEntity.GiveEffect(effect);
        }
    }

    /// <summary>
    /// Returns false for an unknown name; otherwise returns the effect's Unlocked flag.
    /// </summary>
    public bool IsPlayerEffectAvailable(string effectName)
    {
        GamePlayEffect effect;
        if (effectLibrary.GetEffect(effectName, out effect))
        {
            return effect.Unlocked;
        }
        return false;
    }
    #endregion

    #region Settings Menu

    /// <summary>
    /// The menu object is activated before Open so that it is visible when it opens.
    /// </summary>
    public void OpenSettings(System.Action onClose)
    {
        // Make sure it's set for display
        settingsMenu.gameObject.SetActive(true);
        settingsMenu.Open(onClose);
    }

    public void CloseSettings()
    {
        // Now hide again.
        settingsMenu.gameObject.SetActive(false);
    }

    #endregion
}
