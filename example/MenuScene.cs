// The main menu scene: missions, the play button and camera, store, settings, end of round, popups.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ObleDor.Audio;
using ObleDor.Core.UI;
using AudioType = ObleDor.Audio.AudioType;
using Stat = RandomStatDisplay.StatType;

public static partial class Scenes
{
    static partial void AddMenu()
    {
        Host.AddScene(MenuScene, () =>
        {
            GameObject root = Build.Object("MainMenuScene");
            MainMenuScene scene = Build.Add<MainMenuScene>(root);
            Transform t = root.transform;
            // the camera: its "startGame" trigger plays a move whose WaitToPlay starts the run
            GameObject camera = Build.Object("Camera", t);
            Animator cameraAnimator = Animate(camera, new RuntimeAnimatorController().AddState("Menu", 1f)
                .AddState("StartGame", 1.5f, Behaviour<WaitToPlay>()).AddState("EndOfRound", 1f).AddTransition(null, "StartGame", "startGame"));
            GameObject player = Build.Object("Player", t);
            GameObject play = Click(t, "Play", scene.PlayButtonClicked).gameObject;
            GameObject stats = Build.Object("Stats", t);
            Build.Add<RandomStatDisplay>(stats, ("textDisplay", Label(stats.transform, "Stat")), ("missingDataString", "No stats yet"), ("stats", new[]
            {
                StatLine(Stat.Runs, "{0} run{s} flown"), StatLine(Stat.RunsFurthestDistance, "Furthest run: {0}m"),
                StatLine(Stat.NutsTotal, "{0} nut{s} collected"), StatLine(Stat.StoreItemsPurchased, "{0} store item{s} bought")
            }));
            GameObject missions = Build.Object("Missions", t);
            MissionDisplayList missionList = Build.Add<MissionDisplayList>(missions, ("displayPopulator", Populator(missions, missions.transform, MissionPrefab())),
                ("missionBoardAnimator", Animate(missions)));
            ConfirmationPopup popup = Popup(t);
            Feedback(t);
            GameObject music = Build.Object("Music", t);
            Build.Set(scene, ("introMusic", Track(music, "menuMusic")), ("endOfRoundMusic", Track(music, "endOfRoundMusic")));
            // the menu's own states: default (the UI states below) and end of round
            GameObject ui = Build.Object("MenuUI", t);
            StateController uiStates = Build.Add<StateController>(ui, ("loadStateOnStart", false));
            GameObject states = Build.Object("MenuStates", t);
            MainMenuDefaultState defaultState = Build.Add<MainMenuDefaultState>(Build.Object("Default", states.transform), ("stateName", "default"),
                ("targetRootGameObject", ui), ("targetStateController", uiStates), ("targetState", "mainMenu"));
            EndGameMenu endGameMenu = EndOfRound(t, cameraAnimator, out MainMenuEndGameHandler handler);
            MainMenuEndGameState endState = Build.Add<MainMenuEndGameState>(Build.Object("EndOfRoundState", states.transform), ("stateName", "endGame"),
                ("targetRootGameObject", endGameMenu.gameObject), ("handler", handler));
            // the scene's fields, and the UI states: main menu, store, settings
            Build.Set(scene, ("stateController", Build.Add<StateController>(states, ("loadStateOnStart", false))), ("defaultState", defaultState),
                ("endGameState", endState), ("missionDisplayList", missionList), ("vrTarget", camera.transform), ("confirmationPopup", popup),
                ("playButtonAnimator", Animate(play)), ("statsAnimator", Animate(stats)), ("mainMenuUiState", MainMenuUi(ui.transform, cameraAnimator)),
                ("endGameMenu", endGameMenu), ("spawnPoint", player.transform), ("playerManager", Build.Add<PlayerManager>(player)));
            Store(ui.transform);
            Settings(ui.transform, cameraAnimator);
        });
    }

    static MainMenuUiState MainMenuUi(Transform parent, Animator cameraAnimator)
    {
        GameObject go = UiState(parent, "MainMenu");
        MainMenuUiState state = Build.Add<MainMenuUiState>(go, ("stateName", "mainMenu"), ("cameraAnimator", cameraAnimator),
            ("mainMenuAnimator", Animate(go)), ("displayMissionList", true));
        Build.Add<UIExitButton>(go);
        Build.Add<VersionDisplay>(Label(go.transform, "Version").gameObject);
        Click(go.transform, "Store", state.StoreButtonClicked);
        Click(go.transform, "Settings", state.SettingsButtonClicked);
        Click(go.transform, "Achievements", state.AchievementsClicked);
        Click(go.transform, "Leaderboards", state.LeaderboardsClicked);
        return state;
    }

    // the store: tabs, the wallet, one populator per kind of item in a scroll view
    static void Store(Transform parent)
    {
        GameObject go = UiState(parent, "StoreMenu");
        StoreMenu store = Build.Add<StoreMenu>(go, ("stateName", "store"), ("panelAnimator", Animate(go)), ("walletAmountText", Label(go.transform, "Nuts")),
            ("mainConfetti", Build.Add<ParticleSystem>(go)), ("boosts", new[]
            {
                Boost("speedBoost-Start", "Head Start", "Start the next run with a jetpack.", 150),
                Boost("crashHelmet-Start", "Spare Helmet", "Start the next run wearing a crash helmet.", 200)
            }));
        Build.Add<UIBackPress>(go, ("targetState", "mainMenu"));
        foreach (var (name, tab) in new[] { ("Packs", "MoreNuts"), ("Gear", "GearUpgrades"), ("Boosts", "Consumerable"), ("Skins", "Cosmetic") })
        {
            Click(go.transform, name, () => store.SetTab(tab));
        }
        Click(go.transform, "Back", store.Close);
        GameObject items = new GameObject("Items", typeof(RectTransform));
        items.transform.SetParent(go.transform, false);
        GameObject content = new GameObject("Content", typeof(RectTransform));
        content.transform.SetParent(items.transform, false);
        Build.Add<ScrollRect>(items).content = (RectTransform)content.transform;
        Build.Set(store, ("scrollRect", items.GetComponent<ScrollRect>()),
            ("adContentPopulator", Populator(items, content.transform, ItemPrefab<StoreItemAdDisplay>("ui/StoreItemAdDisplay", "Watch",
                (d, p) => Build.Set(d, ("rewardField", Label(p, "Reward")), ("nutDoublerDisplay", Label(p, "Doubled", "x2").gameObject)), "Watch an ad for nuts"))),
            ("iapContentPopulator", Populator(items, content.transform, ItemPrefab<StoreIAPPurchaseDisplay>("ui/StoreIAPPurchaseDisplay", "Buy", Price))),
            ("storeItemDisplayPopulator", Populator(items, content.transform, ItemPrefab<StoreItemDisplay>("ui/StoreItemDisplay", "Buy", Price))),
            ("boostContentPopulator", Populator(items, content.transform, ItemPrefab<StoreBoostDisplay>("ui/StoreBoostDisplay", "Buy", Price))),
            ("cosmeticContentPopulator", Populator(items, content.transform, ItemPrefab<StoreCosmeticDisplay>("ui/StoreCosmeticDisplay", "Buy",
                (d, p) => Build.Set(d, ("costField", Label(p, "Price")), ("nutDisplay", Build.Object("NutIcon", p)),
                    ("wearingIndicator", Label(p, "Wearing", "Wearing").gameObject))))));
    }

    // settings: the volume sliders, VR, sign out, reset, back
    static void Settings(Transform parent, Animator cameraAnimator)
    {
        SettingsMenu menu = SettingsPanel(parent);
        GameObject go = menu.gameObject;
        Build.Add<SettingsMenuState>(go, ("stateName", "settings"), ("settingsMenu", menu), ("cameraAnimator", cameraAnimator), ("panelAnimator", go.GetComponent<Animator>()));
        Build.Add<UIBackPress>(go, ("targetState", "mainMenu"));
        Click(go.transform, "VR", menu.VrButtonClicked);
        Click(go.transform, "SignOut", menu.SignOutClicked);
        Click(go.transform, "Reset", menu.Reset);
    }

    // the end-of-round screen: nuts and distance counted up, the ad for double nuts, back and replay
    static EndGameMenu EndOfRound(Transform parent, Animator cameraAnimator, out MainMenuEndGameHandler handler)
    {
        GameObject go = Build.Object("EndOfRound", parent);
        Transform t = go.transform;
        GameObject doubled = Label(t, "Doubled", "x2").gameObject;
        doubled.SetActive(false);
        EndGameMenu menu = Build.Add<EndGameMenu>(go, ("distanceTextField", Label(t, "Distance")), ("nutsCollected", Label(t, "Nuts")),
            ("EndGameUIAnimator", Animate(go)), ("cameraAnimator", cameraAnimator), ("twoTimesIndicator", doubled),
            ("mainConfetti", Build.Add<ParticleSystem>(go)), ("missionConfetti", new[] { Build.Add<ParticleSystem>(Build.Object("Confetti", t)) }));
        handler = Build.Add<MainMenuEndGameHandler>(go, ("endGameMenu", menu));
        Build.Set(menu, ("watchAdButton", Click(t, "Watch", menu.WatchAd)));
        Click(t, "Back", handler.OpenMainMenu);
        Click(t, "Replay", menu.OnReplayClicked);
        return menu;
    }

    static ConfirmationPopup Popup(Transform parent)
    {
        GameObject go = Build.Object("Popup", parent);
        ConfirmationPopup popup = Build.Add<ConfirmationPopup>(go, ("titleField", Label(go.transform, "Heading")), ("bodyField", Label(go.transform, "Message")));
        Button yes = Click(go.transform, "Yes", popup.OnOkClicked), no = Click(go.transform, "No", popup.OnCancelClicked);
        Build.Set(popup, ("acceptButton", yes.gameObject), ("cancelButton", no.gameObject),
            ("acceptButtonField", Build.Add<TextMeshProUGUI>(yes.gameObject)), ("cancelButtonField", Build.Add<TextMeshProUGUI>(no.gameObject)));
        go.SetActive(false);
        return popup;
    }

    static void Feedback(Transform parent)
    {
        GameObject go = Build.Object("FeedbackPopup", parent), display = Build.Object("FeedbackDisplay", go.transform);
        CanvasGroupFade fade = Build.Add<CanvasGroupFade>(display, ("targetFadeCanvasGroup", Build.Add<CanvasGroup>(display)));
        Build.Add<FeedbackPopupDisplay>(go, ("displayRoot", display), ("displayFade", fade),
            ("titleField", Label(display.transform, "Feedback")), ("descriptionField", Label(display.transform, "Detail")));
    }

    // a mission on the board: its title and points, a fill bar, and an animator whose finished state hides it
    static GameObject MissionPrefab()
    {
        return Asset("ui/MissionDisplay", go =>
        {
            Build.Add<MissionDisplay>(go, ("titleTextField", Label(go.transform, "Mission")), ("pointsTextField", Label(go.transform, "Progress")),
                ("progressTime", 0.5f), ("finishedTrigger", "finished"), ("fillDisplay", Build.Add<ProgressFillDisplay>(go, ("fillImage", Build.Add<Image>(go)),
                ("progressGradient", new Gradient()))), ("targetAnimator", Animate(go, new RuntimeAnimatorController().AddState("mainMenu_MissionList_Default", 1f)
                .AddState("Finished", 0.5f, Behaviour<MissionAnimEnded>()).AddState("Gone", 1f)
                .AddTransition("mainMenu_MissionList_Default", "Finished", "finished").AddTransition("Finished", "Gone", exitTime: 1f))));
        });
    }

    // a store item: title, description, an "Owned" mark and its button, plus the fields of its kind
    static GameObject ItemPrefab<T>(string path, string button, Action<T, Transform> fields, string title = "") where T : BaseStoreItemDisplay
    {
        return Asset(path, go =>
        {
            T display = go.AddComponent<T>();
            GameObject owned = Label(go.transform, "Owned", "Owned").gameObject;
            owned.SetActive(false);
            Build.Set(display, ("titleField", Label(go.transform, "Title", title)), ("descriptionField", Label(go.transform, "About")),
                ("purchasedDisplay", owned), ("button", Click(go.transform, button, display.OnClick)));
            fields(display, go.transform);
        });
    }

    static void Price(BaseStoreItemDisplay display, Transform parent)
    {
        Build.Set(display, ("costField", Label(parent, "Price")));
    }

    static GameObject UiState(Transform parent, string name)
    {
        GameObject go = Build.Object(name, parent);
        go.SetActive(false);
        return go;
    }

    static ContentPopulator Populator(GameObject go, Transform content, GameObject prefab)
    {
        return Build.Add<ContentPopulator>(go, ("parentTransform", content), ("prefab", prefab));
    }

    static VolumeSetting Volume(Transform parent, string name, AudioType type)
    {
        GameObject go = Build.Object(name, parent);
        return Build.Add<VolumeSetting>(go, ("slider", Build.Add<Slider>(go)), ("audioType", type));
    }

    static MusicPlayer Track(GameObject go, string name)
    {
        AudioAsset track = ScriptableObject.CreateInstance<AudioAsset>();
        Build.Set(track, ("audioClip", new AudioClip { name = name }), ("audioType", AudioType.Music), ("loop", true));
        track.name = name;
        return Build.Add<MusicPlayer>(go, ("audioAsset", track), ("playOnStart", false));
    }

    static StoreMenu.BoostItem Boost(string effect, string title, string description, int cost)
    {
        return Build.Set(new StoreMenu.BoostItem(), ("effectName", effect), ("title", title), ("description", description), ("spritePath", "icons/placeholder"), ("cost", cost));
    }

    static RandomStatDisplay.StatInfo StatLine(Stat type, string text)
    {
        return new RandomStatDisplay.StatInfo { statType = type, displayString = text };
    }

    static TextMeshProUGUI Label(Transform parent, string name, string text = "")
    {
        TextMeshProUGUI label = Build.Add<TextMeshProUGUI>(Build.Object(name, parent));
        label.text = text;
        return label;
    }

    static Button Click(Transform parent, string name, UnityAction onClick)
    {
        Button button = Build.Add<Button>(Build.Object(name, parent));
        button.onClick.AddListener(onClick);
        return button;
    }
}
