/*
 * Scene singleton for the main menu that switches between the default menu and the end-of-round
 * results. Start spawns the player and opens the state chosen by GameManager. OpenState loads the
 * matching StateController state, sets the mission board, play button and stats animators, starts
 * that state's music and records the state. PlayButtonClicked uses that record to check whether
 * the matching menu is disabled and, if not, forwards the click and starts the game animations
 * both states share. Other components reach the mission list, popup, play button animator and
 * player manager through the read-only properties.
 */
using UnityEngine;
using ObleDor.Audio;
using ObleDor.Core.Data;

public class MainMenuScene : Singleton<MainMenuScene>
{
    [SerializeField]
    private StateController stateController;

    #region Menu States
    [SerializeField]
    private State defaultState;
    [SerializeField]
    private State endGameState;

    [SerializeField]
    private MissionDisplayList missionDisplayList;

    [SerializeField]
    private Transform vrTarget;

    [SerializeField]
    private ConfirmationPopup confirmationPopup;

    [SerializeField]
    private Animator playButtonAnimator;

    [SerializeField]
    private Animator statsAnimator;

    [SerializeField]
    private MainMenuUiState mainMenuUiState;
    [SerializeField]
    private EndGameMenu endGameMenu;

    /// <summary>
    /// Set by OpenState and read by PlayButtonClicked to route the click.
    /// </summary>
    private MainMenuStateType currentState;

    [SerializeField]
    private Transform spawnPoint;

    [SerializeField]
    private PlayerManager playerManager;
    #endregion Menu States

    #region Music

    [Header("Music")]
    [SerializeField]
    private MusicPlayer introMusic;
    [SerializeField]
    private MusicPlayer endOfRoundMusic;

    #endregion Music

    #region Properties
    public StateController StateController
    {
        get
        {
            return stateController;
        }
    }

    public MissionDisplayList MissionDisplayList
    {
        get
        {
            return missionDisplayList;
        }
    }

    public ConfirmationPopup ConfirmationPopup
    {
        get
        {
            return confirmationPopup;
        }
    }

    public Animator PlayButtonAnimator
    {
        get
        {
            return playButtonAnimator;
        }
    }

    public PlayerManager PlayerManager
    {
        get { return playerManager; }
    }

    #endregion

    #region Methods
    protected override void Init()
    {
        GameValidator.Validate(GameValidator.Mode.Menu);
        
    }

    private void Start()
    {
        MainMenuStateType initialState = GameManager.Instance.MainMenuStartState;
        
        playerManager.Spawn();
        playerManager.CharacterCustomizer.SetMenuAnimation();

        OpenState(initialState);

        GameManager.Instance.VRManager.Target = vrTarget;
    }

    public void OpenState(MainMenuStateType state)
    {
        currentState = state;
        // Default and EndGame differ only in the isEndOfRound flags, whether stats are shown and
        // which music plays; both set the board and play button active.
        switch (state)
        {
            case MainMenuStateType.Default:
                stateController.LoadState(defaultState);
                missionDisplayList.missionBoardAnimator.SetBool("isEndOfRound", false);
                missionDisplayList.missionBoardAnimator.SetBool("Active", true);
                playButtonAnimator.SetBool("isEndOfRound", false);
                playButtonAnimator.SetBool("Active", true);
                statsAnimator.SetBool("Enabled", true);
                introMusic.Play();
                break;
            case MainMenuStateType.EndGame:
                stateController.LoadState(endGameState);
                missionDisplayList.missionBoardAnimator.SetBool("isEndOfRound", true);
                missionDisplayList.missionBoardAnimator.SetBool("Active", true);
                playButtonAnimator.SetBool("isEndOfRound", true);
                playButtonAnimator.SetBool("Active", true);
                statsAnimator.SetBool("Enabled", false);
                endOfRoundMusic.Play();
                break;
            // An unknown value loads the default state but leaves the animators and music
            // unchanged. currentState still holds that value, so PlayButtonClicked ignores clicks.
            default:
                Debug.LogWarning("Unknown state: " + state.ToString());
                stateController.LoadState(defaultState);
                break;
        }
    }

    public void HidePlayButton()
    {
        playButtonAnimator.SetBool("Active", false);
        // Setting Active false plus a direct Play of the slide-out state hides the button at once;
        // ShowPlayButton only restores the bool.
        playButtonAnimator.Play("PlayButton_slideOut");
    }

    public void ShowPlayButton()
    {
        playButtonAnimator.SetBool("Active", true);
    }

    public void PlayButtonClicked()
    {
        // Stays false for any state other than Default and EndGame, so such clicks are ignored.
        bool isEnabled = false;
        switch (currentState)
        {
            case MainMenuStateType.Default:
                isEnabled = !mainMenuUiState.Disabled;
                break;
            case MainMenuStateType.EndGame:
                isEnabled = !endGameMenu.Disabled;
                break;
            default:
                break;
        }

        if (!isEnabled)
            return;

        // Each menu's own handler runs first, followed by the shared steps below.
        switch (currentState)
        {
            case MainMenuStateType.Default:
                mainMenuUiState.OnPlayButtonClicked();
                break;
            case MainMenuStateType.EndGame:
                endGameMenu.OnPlayButtonClicked();
                break;
            default:
                break;
        }
        // Clears the injured pose that EndGameMenu sets at the end of a round before the start
        // animation is triggered.
        MainMenuScene.Instance.PlayerManager.PlayerAnimator.SetBool("injured", false);
        playerManager.PlayerAnimator.SetTrigger("startGame");
        HidePlayButton();
        this.MissionDisplayList.HideMissions();
        statsAnimator.SetBool("Enabled", false);
    }
    #endregion
}
