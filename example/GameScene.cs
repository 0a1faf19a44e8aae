// The game scene, built in code as the scene file would hold it: the run's states, level, player, camera, effects and UI.
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using ObleDor.Audio;
using ObleDor.Core.Data;
using AudioType = ObleDor.Audio.AudioType;

public static partial class Scenes
{
    public const string GameSceneName = "Game";

    static partial void AddGame()
    {
        PlayerPrefab();
        Host.AddScene(GameSceneName, () =>
        {
            GameObject root = Build.Object("GameScene");
            Transform t = root.transform;
            GameScene scene = Build.Add<GameScene>(root);
            Build.Add<GameObjectPool>(Build.Object("Pool", t));
            // the level: sections stream from 30 behind the player to 470 ahead, lanes of nuts within x -10 to 10
            GameObject level = Build.Object("Level", t);
            level.transform.position = new Vector3(0f, 0f, -30f);
            GameLevelManager levelManager = Build.Add<GameLevelManager>(level);
            LevelPath path = Build.Add<LevelPath>(Build.Object("LevelPath", t), ("gameLevelManager", levelManager), ("numPaths", 3),
                ("size", new Vector2(20f, 500f)), ("pathSeparation", 1f), ("randomDistance", new Vector2(20f, 40f)));
            Build.Set(levelManager, ("area", new Vector3(Width, 20f, 500f)), ("environmentManager", Build.Add<GameEnvironmentManager>(level)),
                ("levelPath", path), ("collectableSpawner", Spawner(t, path, levelManager)),
                ("minimumCurve", new GameLevelManager.SpeedCurveData { speed = 60f, slope = -0.1f, curve = 300f }),
                ("maximumCurve", new GameLevelManager.SpeedCurveData { speed = 150f, slope = -0.25f, curve = 500f }));
            // the camera: an intro move, then it follows the player
            GameObject camera = Build.Object("Camera", t);
            camera.transform.position = new Vector3(0f, 4f, -12f);
            Build.Add<Camera>(camera);
            CameraController cameraController = Build.Add<CameraController>(camera, ("cameraFollowLookAt", Build.Add<CameraFollowLookAt>(camera,
                ("offset", new Vector3(0f, 4f, -12f)))), ("blur", Build.Add<BlurOptimized>(camera)), ("audioListener", Build.Add<AudioListener>(camera)),
                ("cameraAnimator", Animate(camera, new RuntimeAnimatorController().AddState("introCam_path", 2f))));
            AudioSource wind = Build.Add<AudioSource>(camera);
            wind.clip = new AudioClip { name = "wind" };
            wind.playOnAwake = false;
            // the play states: wait for the load, the intro, play, pause, end
            GameObject states = Build.Object("PlayStates", t);
            foreach (State state in new State[] { Build.Add<WaitForLoadPlayState>(Build.Object("waitForLoad", states.transform)),
                Build.Add<StartPlayState>(Build.Object("start", states.transform)), Build.Add<PlayPlayState>(Build.Object("play", states.transform)),
                Build.Add<PausePlayState>(Build.Object("pause", states.transform)), Build.Add<EndPlayState>(Build.Object("end", states.transform)) })
            {
                Build.Set(state, ("stateName", state.name));
            }
            Build.Set(scene, ("stateController", Build.Add<StateController>(states, ("startState", "waitForLoad"))), ("gameLevelManager", levelManager),
                ("playerManager", Build.Add<PlayerManager>(Build.Object("Player", t))), ("hud", Hud(t)), ("pauseMenu", Pause(t)),
                ("settingsMenu", SettingsPanel(t)), ("cameraController", cameraController), ("effectLibrary", Effects(t)),
                ("windController", Build.Add<WindController>(Build.Object("Wind", t), ("windSource", wind))));
        });
    }

    // the character under CharacterList's prefabPath: body, steering, animator (menu and run controllers with the intro)
    static GameObject PlayerPrefab()
    {
        return Asset("characters/squirrel", go =>
        {
            Build.Add<Rigidbody>(go);
            Box(go, new Vector3(2f, 2f, 8f));
            Animator animator = Animate(go);
            GameObject poison = Build.Object("PoisonCloud", go.transform);
            poison.SetActive(false);
            PlayerEntity player = go.AddComponent<PlayerEntity>();
            Build.Set(player, ("targetAnimator", animator), ("characterCustomizer", Build.Add<CharacterCustomizer>(go, ("animator", animator),
                ("menuAnimationController", new RuntimeAnimatorController().AddState("menuIdle", 1f).AddState("menuStart", 1f)
                    .AddTransition(null, "menuStart", "startGame")),
                ("gameAnimationController", new RuntimeAnimatorController().AddState("idle", 1f).AddState("introSequence", 2f)
                    .AddState("fly", 1f, Behaviour<IntroAnimationState>()).AddState("crash", 1f)
                    .AddTransition("introSequence", "fly", exitTime: 1f).AddTransition(null, "crash", "crash")))),
                ("playerMovement", Build.Add<PlayerMovement>(go, ("playerEntity", player))),
                ("forwardSpeedCurve", new AnimationCurve(new Keyframe(0f, 60f, 0f, 0.75f), new Keyframe(120f, 150f, 0.75f, 0f))),
                ("horizontalSpeedCurve", new AnimationCurve(new Keyframe(0f, 30f, 0f, 0.25f), new Keyframe(120f, 60f, 0.25f, 0f))),
                ("defaultCrashTriggers", Build.Set(new CrashTriggerSet(), ("crashCenter", "crash"), ("crashLeft", "crash"), ("crashRight", "crash"))),
                ("beehivePoisonEffect", poison), ("nutChompSfx", Sfx()), ("goldNutChompSfx", Sfx()), ("celebrateSfx", Sfx()));
        });
    }

    // the HUD: distance, nuts, the power-up timer bar and the pause button
    static HUD Hud(Transform parent)
    {
        GameObject go = Build.Object("HUD", parent), timer = UiState(go.transform, "PowerUp");
        GameObject bar = new GameObject("Bar", typeof(RectTransform));
        bar.transform.SetParent(timer.transform, false);
        HUD hud = Build.Add<HUD>(go, ("distanceTextField", Label(go.transform, "Distance", "0m")), ("nutsCollected", Label(go.transform, "Nuts", "0")),
            ("powerUpDisplay", Build.Add<PowerUpDisplay>(timer, ("boostFill", Build.Add<Image>(timer)), ("hudAnimator", Animate(go)),
                ("boostColor", bar.transform), ("endPos", new Vector2(100f, 0f)))));
        Click(go.transform, "Pause", hud.OnPauseClicked);
        Feedback(go.transform);
        AxisButtonPair steering = Build.Add<AxisButtonPair>(go, ("axis", "Horizontal"));
        Build.Add<AxisButton>(Build.Object("Left", go.transform), ("controller", steering), ("value", -1f));
        Build.Add<AxisButton>(Build.Object("Right", go.transform), ("controller", steering), ("value", 1f));
        return hud;
    }

    static PauseMenu Pause(Transform parent)
    {
        GameObject go = UiState(parent, "PauseMenu");
        PauseMenu menu = Build.Add<PauseMenu>(go, ("targetAnimator", Animate(go)));
        Click(go.transform, "Resume", menu.OnResumeClicked);
        Click(go.transform, "Quit", menu.OnQuitClicked);
        Click(go.transform, "Settings", menu.OnSettingsClicked);
        return menu;
    }

    // the volume sliders and Back, in a run and in the menu
    static SettingsMenu SettingsPanel(Transform parent)
    {
        GameObject go = UiState(parent, "SettingsMenu");
        SettingsMenu menu = Build.Add<SettingsMenu>(go, ("masterVolumeSlider", Volume(go.transform, "Master", AudioType.Master)),
            ("musicVolumeSlider", Volume(go.transform, "Music", AudioType.Music)), ("sfxVolumeSlider", Volume(go.transform, "Effects", AudioType.Sfx)),
            ("ambientVolumeSlider", Volume(go.transform, "Ambient", AudioType.Ambient)), ("panelAnimator", Animate(go)));
        Click(go.transform, "Back", menu.Close);
        return menu;
    }

    // every effect the run gives, one object each, named by its effect name
    static GamePlayEffectLibrary Effects(Transform parent)
    {
        GameObject go = Build.Object("Effects", parent);
        GamePlayEffect Effect<T>(string name, params (string field, object value)[] fields) where T : GamePlayEffect
        {
            return Build.Set(Build.Add<T>(Build.Object(name, go.transform), ("effectName", name)), fields);
        }
        GameLevelManager.SpeedCurveData Sick(float slope)
        {
            return new GameLevelManager.SpeedCurveData { slope = slope, curve = 400f };
        }
        return Build.Add<GamePlayEffectLibrary>(go, ("effects", new List<GamePlayEffect>
        {
            Effect<SpeedBoostEffect>(EffectNames.JetpackEffect, ("useDisplay", true), ("makeInvulnerable", true), ("blockPowerupSpawning", true)),
            Effect<SpeedBoostEffect>(EffectNames.JetpackEffectStart, ("useDisplay", true), ("makeInvulnerable", true), ("boostDuration", 5f)),
            Effect<CollectableMagnetEffect>(EffectNames.MagnetEffect, ("useDisplay", true)),
            Effect<ReplacementNutEffect>(EffectNames.MidasNutEffect, ("useDisplay", true), ("replacementPrefab", Nut("nuts/midas", NutType.Gold))),
            Effect<SlowTimeEffect>(EffectNames.SlowEffect, ("useDisplay", true)),
            Effect<CrashHelmetEffect>(EffectNames.CrashHelmet, ("maxHealth", 2)),
            Effect<CrashHelmetEffect>(EffectNames.CrashHelmetStart, ("maxHealth", 2)),
            Effect<InvulernableEffect>("collisionInvulnerable", ("makeInvulnerable", true), ("time", 2f)),
            Effect<SpiderWebEffect>(EffectNames.SpiderWebEffect, ("forwardSpeed", 0.5f)),
            Effect<PoisonEffect>(EffectNames.BeehivePoison, ("sickenMinimumCurve", Sick(-0.5f)), ("sickenMaximumCurve", Sick(0.5f)))
        }));
    }

    static PlayRandomSFX Sfx()
    {
        return Build.Set(new PlayRandomSFX(), ("sfx", new AudioAsset[0]));
    }
}
