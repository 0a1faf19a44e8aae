/*
 * Owns the game-wide data and drives startup and the switch between the splash, main menu and game
 * states. The startup coroutine waits in turn for social sign-in, save system setup and the player
 * data load, each flagged by its callback, then fills objectives, equips the saved character and
 * opens the first state. Runs start through PlayGame or Replay, which prepare a new run and show
 * the loading screen until the game scene registers a load check. RunFinished records the run,
 * updates missions and saves; purchases and receipts change the unlocks and also end in a save.
 */
using System.Collections;
using UnityEngine;
using ObleDor.Core;
using UnityEngine.SceneManagement;
using ObleDor.Core.Data;
using FenvoTro.Core.Event;
using ObleDor.Audio;
using UnityEngine.Analytics;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using System;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class GameManager : Singleton<GameManager>
{
    #region Fields
    [Header("State")]
    [SerializeField]
    StateController gameStateController;

    [SerializeField]
    Generator.ThemeList themeList;

    [SerializeField]
    AudioListener controllerAudioListener;

    [SerializeField, Header("Ui")]
    LoadingScreen loadingScreen;

    [SerializeField, Header("Managers")]
    AdManager adManager;

    [SerializeField]
    PurchaseController purchaseController;

    [SerializeField]
    VRManager vrManager;

    [SerializeField]
    string splashStateName = "splash";

    [SerializeField]
    string mainMenuStateName = "mainMenu";

    [SerializeField]
    string gameStateName = "game";

    [SerializeField]
    bool splashStateStart = true;

    static FenvoTro.Core.Event.EventManager eventManager;

    RunData currentRunData;
    PlayerData playerData;
    ObjectiveManager objectiveManager;
    RunManager runManager;
    LoadingScreen.LoadCheck loadCheck;
    MainMenuStateType mainMenuStartState;

    bool socialLoaded = false;
    bool saveSystemsReady = false;
    bool playerDataLoaded = false;

    CharacterInfo currentCharacter;
    CharacterSkin currentCharacterSkin;
    List<string> boosts = new List<string>(3);

    const string playerDataFileName = "playerData";
    #endregion

    #region Properties
    public StateController GameStateController
    {
        get { return gameStateController; }
    }

    public static FenvoTro.Core.Event.EventManager EventManager
    {
        get { return eventManager; }
    }

    public RunData CurrentRunData
    {
        get { return currentRunData; }
    }

    public RunManager RunManager
    {
        get { return runManager; }
    }

    public PlayerData PlayerData
    {
        get { return playerData; }
    }

    public Generator.ThemeList ThemeList
    {
        get { return themeList; }
    }

    public ObjectiveManager ObjectiveManager
    {
        get { return objectiveManager; }
    }

    public AudioListener ControllerAudioListener
    {
        get { return controllerAudioListener; }
    }

    public LoadingScreen LoadingScreen
    {
        get { return loadingScreen; }
    }

    public MainMenuStateType MainMenuStartState
    {
        get { return mainMenuStartState; }
    }

    public AdManager AdManager
    {
        get { return adManager; }
    }

    public PurchaseController PurchaseController
    {
        get { return purchaseController; }
    }

    public VRManager VRManager
    {
        get { return vrManager; }
    }

    /// <summary>
    /// Multiplier for nut rewards: 1 normally, 2 when the player owns the nut doubler.
    /// </summary>
    public int NutModifier
    {
        get
        {
            // Check for nut doubler.
            int nutModifier = 1;
            if (playerData.HasNutDoubler)
            {
                nutModifier *= 2;
            }
            return nutModifier;
        }
    }

    public List<string> Boosts
    {
        get {  return boosts; }
    }

    public CharacterInfo CurrentCharacter
    {
        get { return currentCharacter; }
    }

    public CharacterSkin CurrentCharacterSkin
    {
        get { return currentCharacterSkin; }
    }
    #endregion

    #region Lifecycle
    protected override void Init()
    {
        eventManager = new FenvoTro.Core.Event.EventManager();

        // Starts the whole process.

        playerData = new PlayerData();
        currentRunData = new RunData();
        objectiveManager = new ObjectiveManager();
        runManager = new RunManager();

        // Init data lists.
        MissionList.Load();
        AchievementList.Load();
        LeaderboardDataList.Load();

        purchaseController = PurchaseController.Instance;
        purchaseController.Init(PurchaseHandler, HasReceiptHandler);
        // Social -> InitSaveSystems -> LoadData
        LoadSocialData();
    }

    /// <summary>
    /// Each wait loop polls a flag once per frame, so the steps always run in the order social,
    /// save systems, player data. Every flag is set by its callback whatever the success value, so
    /// a failed sign-in or save setup still lets startup go on.
    /// </summary>
    IEnumerator Start()
    {
        // Wait for social load.
        while (!socialLoaded)
        {
            yield return null;
        }
        Debug.Log("socialLoaded");
        InitSaveSystems();

        // Wait for save systems.
        while (!saveSystemsReady)
        {
            yield return null;
        }
        Debug.Log("saveSystemsReady");
        LoadData();

        while (!playerDataLoaded)
        {
            yield return null;
        }
        // Objectives are given the player data only after it has loaded, because LoadData fills
        // the existing object in place or resets it to a new player.
        objectiveManager.playerData = playerData;
        objectiveManager.PopulateMissions();
        objectiveManager.PopulateAchievements();

        //Equip Character
        Library<CharacterList>.Instance.GetCharacterInfoAndSkin(playerData.currentCharacter, playerData.currentCharacterSkin, out currentCharacter, out currentCharacterSkin);

        // A forced mode set through GameValidator skips the splash choice; otherwise
        // splashStateStart picks splash or main menu.
        switch (GameValidator.ForceMode)
        {
            case GameValidator.Mode.Menu:
                OpenMainMenu();
                break;
            case GameValidator.Mode.Game:
                PlayGame();
                break;
            default:
                if (splashStateStart)
                {
                    OpenSplashState();
                }
                else
                {
                    OpenMainMenu();
                }
                break;
        }
    }
    #endregion

    #region Game Control and Loading

    public void OpenSplashState()
    {
        gameStateController.LoadState(splashStateName);
    }

    /// <summary>
    /// The start state is stored before the menu state loads, so the menu can read it from
    /// MainMenuStartState.
    /// </summary>
    public void OpenMainMenu(MainMenuStateType mainMenuState = MainMenuStateType.Default)
    {
        mainMenuStartState = mainMenuState;
        gameStateController.LoadState(mainMenuStateName);
    }

    public void PlayGame()
    {
        // Ensure that the required elements are in place.
        StartCoroutine(DelayPlayGame());
    }

    /// <summary>
    /// Waits for the end of the current frame, then resets the run data and missions before the
    /// loading screen opens.
    /// </summary>
    IEnumerator DelayPlayGame()
    {
        yield return new WaitForEndOfFrame();
        PrepareNewRun();
        LoadGame();
    }

    /// <summary>
    /// Closes the current state before loading the game state again, and unlike PlayGame does not
    /// wait for the end of the frame.
    /// </summary>
    public void Replay()
    {
        PrepareNewRun();
        gameStateController.CloseState();
        LoadGame();
    }

    #region LoadGame

    /// <summary>
    /// The check is cleared so IsGameLoaded returns false until the newly loaded scene registers
    /// its own check with SetLoadCheck; the loading screen gets IsGameLoaded as its check and
    /// LoadGameState as its callback.
    /// </summary>
    void LoadGame()
    {
        loadCheck = null;
        loadingScreen.Open(IsGameLoaded, LoadGameState);
    }

    void LoadGameState()
    {
        // Ensure that the required elements are in place.
        StartCoroutine(DelayLoadGameState());
    }

    IEnumerator DelayLoadGameState()
    {
        yield return new WaitForEndOfFrame();
        gameStateController.LoadState(gameStateName);
    }

    /// <summary>
    /// Returns false while no load check has been registered.
    /// </summary>
    bool IsGameLoaded()
    {
        if (null != loadCheck)
        {
            return loadCheck();
        }
        return false;
    }

    public void SetLoadCheck(LoadingScreen.LoadCheck loadCheck)
    {
        this.loadCheck = loadCheck;
    }
    #endregion

    #endregion

    #region Data

    void PrepareNewRun()
    {
        runManager.NewRun();
        objectiveManager.PrepareMissionsForRun();
    }

    /// <summary>
    /// Analytics are skipped for the "Quit" kill source, but the run is still added to the player
    /// data, counted for missions, ended and saved. For example GameOver("fall") sends the event,
    /// while quitting from the pause menu sends nothing.
    /// </summary>
    public void RunFinished(string killSource)
    {
        // Send analytics.
        if ("Quit" != killSource)
        {
            string name = "runFinished";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("distance", currentRunData.distance);
            parameters.Add("normalNuts", currentRunData.normalNutsCollected);
            parameters.Add("goldNuts", currentRunData.goldNutsCollected);
            parameters.Add("roseNuts", currentRunData.roseNutsCollected);
            parameters.Add("nutsValue", currentRunData.nutsCollectedValue);
            parameters.Add("time", currentRunData.time);
            parameters.Add("powerups", currentRunData.TotalPowerUpsCollected);
            parameters.Add("death", killSource);
            Analytics.CustomEvent(name, parameters);
        }

        playerData.AddRun(currentRunData, killSource);

        objectiveManager.MissionGamePlayed();

        runManager.EndRun();

        SaveData();
    }

    #region Social
    /// <summary>
    /// Saved games must be enabled in the configuration for the save system to use the Play Games
    /// cloud; activating the platform makes it the backend for Unity's Social API used in
    /// AuthenticateSocial.
    /// </summary>
    void LoadSocialData()
    {
        // Setup the social platform.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        .EnableSavedGames()
        .Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        AuthenticateSocial();
    }

    public void AuthenticateSocial()
    {
        Social.localUser.Authenticate(WaitForSocial);
    }

    /// <summary>
    /// Marks social as loaded even when authentication fails, so startup never stops here.
    /// </summary>
    void WaitForSocial(bool success)
    {
        socialLoaded = true;
    }
    #endregion

    #region Save and Load

    /// <summary>
    /// The whole player data is written as JSON under one file name, together with its run time.
    /// </summary>
    public void SaveData()
    {
        Debug.Log("Saving data");

        string jsonData = JsonUtility.ToJson(playerData);
        MasterSaveSystem.Instance.Save(playerDataFileName, jsonData, playerData.runTime, OnSaveSuccess);
    }

    void OnSaveSuccess(bool success)
    {
        if (!success)
        {
            Debug.LogError("Could not save player data.");
        }
    }

    public void InitSaveSystems()
    {
        MasterSaveSystem.Instance.Setup(playerDataFileName, SaveSystemReady);
    }

    void SaveSystemReady(bool success)
    {
        Debug.Log("Save system success: " + success);

        // Save system ready.
        saveSystemsReady = true;
    }

    public void LoadData()
    {
        Debug.Log("Loading data");

        MasterSaveSystem.Instance.Load(playerDataFileName, OnLoadPlayerData);
    }

    /// <summary>
    /// Both a failed load and empty data count as a new player, and the fresh data is saved at
    /// once. When CheckVersion returns true on loaded data, that data is saved straight away.
    /// </summary>
    void OnLoadPlayerData(bool success, string jsonData)
    {
        // Overwrites existing json data and if there are corrupted values there it will remove them.
        // A saved game that was never written loads as empty data: that is a new player too.
        if (success && !string.IsNullOrEmpty(jsonData))
        {
            JsonUtility.FromJsonOverwrite(jsonData, playerData);

            if (playerData.CheckVersion())
            {
                SaveData();
            }
        }
        else
        {
            // No data so start new one and save it.
            playerData.NewPlayer();
            SaveData();
        }
        playerDataLoaded = true;

    }

    /// <summary>
    /// The old data is kept only long enough to copy permanent unlocks, such as the nut doubler,
    /// into the fresh player data. The save file is deleted and the new data is written in
    /// OnFinishDelete.
    /// </summary>
    public void ResetPlayerData ()
    {
        PlayerData oldPlayerData = playerData;
        playerData = new PlayerData();
        playerData.NewPlayer();
        objectiveManager.playerData = playerData;
        objectiveManager.PopulateMissions();
        objectiveManager.PopulateAchievements();

        // Copy over permanent unlocks.
        foreach (string key in GameSettings.PermanentKeys)
        {
            if (oldPlayerData.HasUnlock(key))
            {
                playerData.AddUnlockString(key);
            }
        }
        //Equip Character
        Library<CharacterList>.Instance.GetCharacterInfoAndSkin(playerData.currentCharacter, playerData.currentCharacterSkin, out currentCharacter, out currentCharacterSkin);
        MasterSaveSystem.Instance.Delete(playerDataFileName, OnFinishDelete);
    }

    /// <summary>
    /// Saves whatever the delete result was, so the reset data is always written.
    /// </summary>
    void OnFinishDelete(bool success)
    {
        SaveData();
    }
    #endregion

    #region Purchases

    /// <summary>
    /// Every purchase is reported as complete, including types other than the two handled here,
    /// which change nothing.
    /// </summary>
    PurchaseProcessingResult PurchaseHandler(PurchaseData purchaseData)
    {
        switch (purchaseData.Type)
        {
            case PurchaseDataType.NutDoubler:
                playerData.AddUnlockString("nutDoubler");
                SaveData();
                PurchaseEvent.Send(purchaseData);
                break;
            case PurchaseDataType.Nuts:
                playerData.AddPurchasedNuts(purchaseData.Value);
                SaveData();
                PurchaseEvent.Send(purchaseData);
                break;
        }
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Receipts that arrive before the player data has loaded are handled afterwards.
    /// FromJsonOverwrite replaces the fields found in the saved JSON, so an unlock added earlier
    /// could be lost.
    /// </summary>
    void HasReceiptHandler(PurchaseData purchaseData)
    {
        if (!playerDataLoaded)
        {
            StartCoroutine(_WaitForPlayerDataForHandleReceipt(purchaseData));
        }
        else
        {
            _HasReceiptHandler(purchaseData);
        }
    }

    IEnumerator _WaitForPlayerDataForHandleReceipt(PurchaseData purchaseData)
    {
        while (!playerDataLoaded)
        {
            yield return null;
        }
        _HasReceiptHandler(purchaseData);
    }

    /// <summary>
    /// Only the nut doubler is restored from a receipt, and only if it is missing; nothing is saved
    /// here.
    /// </summary>
    void _HasReceiptHandler(PurchaseData purchaseData)
    {
        switch (purchaseData.Type)
        {
            case PurchaseDataType.NutDoubler:
                if (!playerData.HasUnlock("nutDoubler"))
                {
                    playerData.AddUnlockString("nutDoubler");
                }
                break;
            default:
                break;
        }
    }
    #endregion

    #region Character Skins

    /// <summary>
    /// Only the skin id in the player data changes; nothing is saved here, and the change is
    /// written with the next save.
    /// </summary>
    public void ChangeSkin (CharacterSkin skin)
    {
        playerData.currentCharacterSkin = skin.SkinId;
        //Continue in menu til new run.
        currentCharacterSkin = skin;
    }
    #endregion

    #endregion
}
