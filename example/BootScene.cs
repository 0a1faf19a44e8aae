// The boot scene: the GameManager object with its managers, the loading screen, the game states and the event system.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using ObleDor.Audio;
using ObleDor.Core.Data;
using AudioType = ObleDor.Audio.AudioType;

public static partial class Scenes
{
    public const string MenuScene = "MainMenu";

    static partial void AddBoot()
    {
        Host.AddScene(GameValidator.BootScene, () =>
        {
            GameObject root = Build.Object("GameManager");
            GameManager gameManager = Build.Add<GameManager>(root);
            // audio: the mixer and its groups, the music and ambience channels, the default and pause snapshots
            AudioMixer mixer = new AudioMixer();
            Build.Add<AudioManager>(root, ("mixer", mixer), ("musicMixerGroup", new AudioMixerGroup()), ("sfxMixerGroup", new AudioMixerGroup()),
                ("ambientMixerGroup", new AudioMixerGroup()), ("voicMixerGroup", new AudioMixerGroup()),
                ("musicChannel", Build.Add<SingularAudioChannel>(Build.Object("Music", root.transform), ("audioType", AudioType.Music))),
                ("ambientChannel", Build.Add<SingularAudioChannel>(Build.Object("Ambience", root.transform), ("audioType", AudioType.Ambient))),
                ("snapshotHandler", Build.Add<AudioSnapshotHandler>(root, ("mixer", mixer), ("defaultWeights", new[] { 1f, 0f }),
                    ("snapshots", new[] { new AudioMixerSnapshot { name = "Default" }, new AudioMixerSnapshot { name = "Pause" } }))));
            Build.Add<GameObjectPool>(root);
            Build.Set(gameManager, ("themeList", ThemeList()), ("controllerAudioListener", Build.Add<AudioListener>(root)),
                ("adManager", Build.Add<AdManager>(root, ("gameManager", gameManager))), ("vrManager", Build.Add<VRManager>(root)),
                ("purchaseController", Build.Add<PurchaseController>(root)), ("loadingScreen", LoadingScreen(root.transform)),
                ("gameStateController", GameStates(root.transform)));
            Build.Add<EventSystem>(Build.Object("EventSystem"));
        });
    }

    // the loading screen: fades in, waits for the load check, fades out; its states call LoadScreenAnimBehaviour
    static LoadingScreen LoadingScreen(Transform parent)
    {
        GameObject go = Build.Object("LoadingScreen", parent);
        Animator animator = Animate(go, new RuntimeAnimatorController().AddState("SceneView", 0.5f)
            .AddState("Loading", 1f, Behaviour<LoadScreenAnimBehaviour>(("isFadeInFinished", true)))
            .AddState("FadeOut", 0.5f, Behaviour<LoadScreenAnimBehaviour>(("isFadeOutStart", true)))
            .AddState("Done", 1f, Behaviour<LoadScreenAnimBehaviour>(("isFadeOutFinished", true)))
            .AddTransition("SceneView", "Loading", exitTime: 1f).AddTransition("Loading", "FadeOut", "end").AddTransition("FadeOut", "Done", exitTime: 1f));
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        Label(go.transform, "Loading", "Loading...");
        go.SetActive(false);
        return Build.Add<LoadingScreen>(go, ("animator", animator));
    }

    // the game states: the splash screen, then the main menu and the run, each loading its scene
    static StateController GameStates(Transform parent)
    {
        GameObject go = Build.Object("GameStates", parent);
        GameObject splash = Build.Object("Splash", go.transform);
        Build.Add<SplashUIState>(splash, ("stateName", "splash"), ("loadMainMenu", true));
        Label(splash.transform, "Splash", "Going Nuts 2");
        splash.SetActive(false);
        Build.Add<MainMenuGameState>(Build.Object("MainMenuState", go.transform), ("stateName", "mainMenu"), ("sceneName", MenuScene));
        Build.Add<GameGameState>(Build.Object("GameState", go.transform), ("stateName", "game"), ("sceneName", GameSceneName));
        return Build.Add<StateController>(go, ("loadStateOnStart", false));
    }

    static Animator Animate(GameObject go, RuntimeAnimatorController controller = null)
    {
        Animator animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = controller;
        return animator;
    }

    static T Behaviour<T>(params (string field, object value)[] fields) where T : StateMachineBehaviour
    {
        return Build.Set(ScriptableObject.CreateInstance<T>(), fields);
    }
}
