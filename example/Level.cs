// The level assets that a run streams: two themes and a transition, their sections, the lava and owl events, and the
// collectables, obstacles, owl and tornado they carry. Sections are 24 wide; x 9 to 12 (the right edge) holds no deadly
// obstacle but the lava doors, the gondolas' doors, the owl and a tornado drifting in, and every regular section has a tree at x 0.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Generator;

public static partial class Scenes
{
    const float Width = 24f;
    static Generator.ThemeList themeList;

    // the theme list asset that GameManager holds; built once with its themes and section prefabs
    internal static Generator.ThemeList ThemeList()
    {
        if (themeList != null)
        {
            return themeList;
        }
        NutCollectable nut = Nut("nuts/nut", NutType.Normal), rose = Nut("nuts/rose", NutType.Rose);
        GameObject hive = Asset("obstacles/beehive", go => Obstacle<BeeHiveObstacle>(go, "Beehive", Vector3.one * 2f, ("effectName", EffectNames.BeehivePoison)));
        GameObject tree = Asset("obstacles/tree", go =>
        {
            Obstacle<CollisionObstacle>(go, "Tree", new Vector3(3f, 30f, 3f));
            Build.Add<PathItem>(go, ("radius", 3f));
            Build.Add<BeeHiveSpawner>(go, ("spawnChance", 0.3f), ("prefab", hive.GetComponent<BeeHiveObstacle>()), ("innerSpawnRadius", 3f), ("outerSpawnRadius", 4f));
            Build.Add<NearMissArea>(Trigger(go.transform, "NearMiss", 0f, 0f, new Vector3(9f, 30f, 3f)), ("nearMissType", NearMissType.Tree));
        });
        SpiderWebObstacle web = Asset("obstacles/web", go => Obstacle<SpiderWebObstacle>(go, "SpiderWeb", new Vector3(4f, 6f, 1f),
            ("effectName", EffectNames.SpiderWebEffect))).GetComponent<SpiderWebObstacle>();
        VehicleObstacle truck = Asset("obstacles/truck", go => Obstacle<VehicleObstacle>(go, "Truck", new Vector3(4f, 4f, 8f))).GetComponent<VehicleObstacle>();
        GondolaObstacle gondola = Asset("obstacles/gondola", go =>
        {
            Obstacle<GondolaObstacle>(go, "Gondola", Vector3.one * 4f, ("spawnCollectable", nut), ("offset", new Vector3(0f, -6f, 0f)));
            Build.Add<FlyThroughArea>(Trigger(go.transform, "FlyThrough", 0f, 0f, new Vector3(4f, 30f, 4f)), ("flyThroughType", FlyThroughType.Gondola));
            // the door in front of the hanging nut: it opens once the player is in its trigger, 30 ahead of it
            Transform doorway = Build.Object("Doorway", go.transform).transform;
            doorway.localPosition = new Vector3(0f, -6f, -2.5f);
            GameObject door = Build.Object("Door", doorway);
            Obstacle<GondolaDoorObstacle>(door, "GondolaDoor", new Vector3(4f, 4f, 0.5f), ("targetAnimator", Animate(door, DoorController())));
            Box(door, new Vector3(6f, 6f, 30f), true).center = new Vector3(0f, 0f, -15f);
        }).GetComponent<GondolaObstacle>();
        // a dynamite balloon hangs below the path and rises into it as the player comes near
        GameObject balloon = Asset("obstacles/balloon", go =>
        {
            Obstacle<BalloonObstacle>(go, "Dynamite", Vector3.one * 4f, ("curveUp", new CurveUp()));
            Build.Add<NearMissArea>(Trigger(go.transform, "NearMiss", 0f, 0f, new Vector3(10f, 30f, 4f)), ("nearMissType", NearMissType.DynamiteBalloon));
        });
        // the tornado drifts slowly, so it keeps to the side it comes up on
        TornadoEntity tornado = Asset("enemies/tornado", go =>
        {
            Box(go, new Vector3(6f, 30f, 6f));
            Build.Add<TornadoEntity>(go, ("crashTriggers", Build.Set(new CrashTriggerSet(), ("crashCenter", "crash"))), ("attackDamage", 1),
                ("horizontalMaxSpeed", 2f), ("horizontalMaxAcceleration", 2f));
        }).GetComponent<TornadoEntity>();
        Collectable speed = Pickup(EffectNames.JetpackEffect), magnet = Pickup(EffectNames.MagnetEffect), slow = Pickup(EffectNames.SlowEffect),
            helmet = Pickup(EffectNames.CrashHelmet), midas = Pickup(EffectNames.MidasNutEffect);
        pickups = new[] { speed, magnet, slow, helmet, midas };

        // the sections: a tree at x 0, others left of x 8, and what the right edge offers
        StartSection start = Section<StartSection>("level/valley/start", 200f);
        BaseSection grove = Regular("level/valley/grove", tree, 7.5f, s => Pick(s, speed, 0f));
        BaseSection orchard = Regular("level/valley/orchard", tree, -8f, s => { Pick(s, magnet, -10f); Pick(s, rose, 10f); });
        BaseSection road = Regular("level/valley/road", tree, 7.5f, s =>
        {
            GameObject lane = Item(s, "Road", 0f, 0f);
            Build.Add<VehicleSectionComponent>(lane, ("targetSpline", Spline(lane, new Vector3(-7f, 0f, -50f), new Vector3(-7f, 0f, 50f))),
                ("vehiclePrefabs", new[] { truck }), ("section", s));
            Pick(s, slow, 20f);
        });
        BaseSection meadow = Regular("level/valley/meadow", tree, -6f, s =>
        {
            Pick(s, helmet, -20f);
            Build.Add<FlyThroughArea>(Trigger(s.transform, "Arch", 11f, 20f, new Vector3(4f, 30f, 2f)), ("flyThroughType", FlyThroughType.DesertArch));
            Build.Add<SpiderWebSectionComponent>(Item(s, "Web", 11f, 40f), ("prefab", web), ("spawnChance", 0.5f));
        });
        BaseSection thicket = Regular("level/woods/thicket", tree, 7.5f, s =>
        {
            Pick(s, midas, 0f);
            Build.Add<TornadoSpawner>(Item(s, "Tornado", -6f, 0f), ("prefab", tornado), ("area", new Vector3(8f, 0f, 60f)), ("spawnChance", 0.9f));
            Build.Add<SpiderWebSectionComponent>(Item(s, "Web", 11f, 40f), ("prefab", web), ("spawnChance", 0.5f));
        });
        BaseSection cableway = Regular("level/woods/cableway", tree, -8f, s =>
        {
            GameObject cable = Item(s, "Cable", 0f, 10f);
            Build.Add<GondolaSectionComponent>(cable, ("targetSpline", Spline(cable, new Vector3(-12f, 6f, 0f), new Vector3(12f, 6f, 0f))),
                ("gondolaPrefab", gondola), ("section", s));
            Pick(s, slow, 30f);
        });
        BaseSection bridge = Section<StaticSection>("level/bridge", 100f);
        BaseSection glade = Section<StaticSection>("level/owl/glade", 150f);

        // the lava event: a switch at the right edge opens door 1 there, one at x -8 opens door 2 across the rest; a balloon at the left edge
        LavaStaticSection switches = Section<LavaStaticSection>("level/lava/switches", 150f, s =>
        {
            Build.Set(s, ("switches", new[] { Switch(s, 1, 11f), Switch(s, 2, -8f) }));
            Build.Add<SectionSpawnPoint>(Build.Object("Balloon", s.transform), ("prefab", balloon)).transform.localPosition = new Vector3(-11f, -4f, 40f);
        });
        LavaDoorSection doors = Section<LavaDoorSection>("level/lava/doors", 100f, s => Build.Set(s, ("doors", new[] { Door(s, 1, 10.5f, 5f), Door(s, 2, -2.5f, 21f) })));
        LevelEvent lava = Asset("events/lava", go => Build.Add<LavaLevelEvent>(go, ("sections", new BaseSection[] { switches, doors }), ("chance", 1f))).GetComponent<LevelEvent>();

        // the owl: it flies in ahead of the player, lines up with it, waits, then dives through
        OwlEntity owl = Asset("enemies/owl", go =>
        {
            Box(go, Vector3.one * 3f);
            Build.Add<OwlEntity>(go, ("targetAnimator", Animate(go, new RuntimeAnimatorController().AddState("flyIn", 1f, Behaviour<OwlFlyInAnimState>())
                .AddState("attack", 1f, Behaviour<OwlFlyAttackAnimState>()).AddTransition("flyIn", "attack", boolName: "Attack"))),
                ("delay", 1f), ("introSfx", Sfx()), ("attackSfx", Sfx()), ("attackDamage", 2),
                ("flyInSpline", Spline(Build.Object("FlyIn", go.transform), new Vector3(0f, 25f, 150f), new Vector3(0f, 10f, 80f), new Vector3(0f, 0f, 40f))),
                ("attackSpline", Spline(Build.Object("Dive", go.transform), new Vector3(0f, 0f, 40f), new Vector3(0f, 0f, -30f))));
        }).GetComponent<OwlEntity>();
        LevelEvent owls = Asset("events/owl", go => Build.Add<OwlLevelEvent>(go, ("sections", new[] { glade, glade, glade }), ("chance", 1f),
            ("owlPrefabs", new[] { owl }))).GetComponent<LevelEvent>();

        Theme valley = Theme("Valley", true, start, new[] { new[] { grove, orchard }, new[] { road, meadow } }, lava, new Color(0.74f, 0.99f, 1f));
        Theme woods = Theme("Woods", false, null, new[] { new[] { thicket }, new[] { cableway, thicket } }, owls, new Color(0.5f, 0.7f, 0.5f));
        ThemeTransition toWoods = ScriptableObject.CreateInstance<ThemeTransition>();
        Build.Set(toWoods, ("fromTheme", valley), ("toTheme", woods), ("sections", new[] { bridge }));
        themeList = ScriptableObject.CreateInstance<Generator.ThemeList>();
        Build.Set(themeList, ("transitions", new[] { toWoods }), ("themeInfos", new[]
        {
            new Generator.ThemeList.ThemeInfo { theme = valley, connections = new[] { woods } },
            new Generator.ThemeList.ThemeInfo { theme = woods, connections = new[] { valley } }
        }));
        return themeList;
    }

    static Collectable[] pickups;

    // the run's spawner: nut lanes along the level path, a line pattern ending in gold, and power-ups now and then
    static CollectableSpawner Spawner(Transform parent, LevelPath path, GameLevelManager level)
    {
        ThemeList();
        NutCollectablePattern line = Asset("nuts/line", go => Build.Add<NutCollectablePattern>(go, ("spawnPoints", Enumerable.Range(0, 5)
            .Select(i => new NutCollectablePattern.SpawnPoint { position = new Vector3(0f, 0f, 6f * i), preference = i == 4 ? NutCollectable.SpawnPreference.Gold
                : NutCollectable.SpawnPreference.Standard }).ToList()))).GetComponent<NutCollectablePattern>();
        return Build.Add<CollectableSpawner>(Build.Object("Collectables", parent), ("levelPath", path), ("gameLevelManager", level),
            ("nutPrefab", Nut("nuts/nut", NutType.Normal)), ("goldNutPrefab", Nut("nuts/gold", NutType.Gold)), ("goldNutChance", 3f),
            ("nutPatternSpawnChance", 0.3f), ("nutPatterns", new[] { new CollectableSpawner.NutPatternInfo { pattern = line } }),
            ("collectables", pickups.Select(p => new CollectableSpawner.CollectableInfo { collectable = p }).ToArray()),
            ("additionalInitialCollectableSpawnDistance", 200f), ("minCollectableSpawnDistance", 150f), ("maxCollectableSpawnDistance", 300f));
    }

    // the prefab registered under path, built the first time it is asked for
    static GameObject Asset(string path, Action<GameObject> build)
    {
        return Resources.Load<GameObject>(path) ?? Build.Prefab(path, build);
    }

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        BoxCollider box = Build.Add<BoxCollider>(go);
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static T Obstacle<T>(GameObject go, string name, Vector3 size, params (string field, object value)[] fields) where T : Obstacle
    {
        Box(go, size);
        return Build.Set(Build.Add<T>(go, ("obstacleName", name)), fields);
    }

    static GameObject Item(Component parent, string name, float x, float z)
    {
        GameObject go = Build.Object(name, parent.transform);
        go.transform.localPosition = new Vector3(x, 0f, z);
        return go;
    }

    static GameObject Trigger(Transform parent, string name, float x, float z, Vector3 size)
    {
        GameObject go = Item(parent, name, x, z);
        Box(go, size, true);
        return go;
    }

    static NutCollectable Nut(string path, NutType type)
    {
        return Asset(path, go =>
        {
            Box(go, Vector3.one * 3f, true);
            Build.Add<NutCollectable>(go, ("nutType", type), ("isTransmutable", type == NutType.Normal));
        }).GetComponent<NutCollectable>();
    }

    static Collectable Pickup(string effect)
    {
        return Asset("pickups/" + effect, go =>
        {
            Box(go, Vector3.one * 3f, true);
            Build.Add<EffectCollectable>(go, ("effectName", effect));
        }).GetComponent<Collectable>();
    }

    // a collectable that the section places itself, at the right edge
    static void Pick(BaseSection section, Collectable prefab, float z)
    {
        Build.Add<CollectableSpawnerSectionComponent>(section.gameObject, ("prefab", prefab), ("offset", new Vector3(11f, 0f, z)), ("section", section));
    }

    static T Section<T>(string path, float length, Action<T> build = null) where T : BaseSection
    {
        return Asset(path, go =>
        {
            T section = Build.Add<T>(go, ("dimensions", new Vector3(Width, 20f, length)));
            build?.Invoke(section);
        }).GetComponent<T>();
    }

    static BaseSection Regular(string path, GameObject tree, float x, Action<StaticSection> build)
    {
        return Section<StaticSection>(path, 100f, s =>
        {
            Build.Add<SectionSpawnPoint>(Item(s, "Tree", 0f, -25f), ("prefab", tree));
            Build.Add<SectionSpawnPoint>(Item(s, "Tree", x, 25f), ("prefab", tree));
            build(s);
        });
    }

    static Spline Spline(GameObject go, params Vector3[] points)
    {
        return Build.Add<Spline>(go, ("points", points.ToList()), ("controlPoints", SplineUtil.ControlPointGenerator(points)));
    }

    static LavaSwitchObstacle Switch(LavaStaticSection section, int key, float x)
    {
        return Build.Add<LavaSwitchObstacle>(Trigger(section.transform, "Switch", x, 0f, new Vector3(3f, 30f, 3f)), ("section", section), ("key", key),
            ("celebrationTriggers", new[] { "celebrate" }), ("celebrationSfx", Sfx()));
    }

    static LavaDoorObstacle Door(LavaDoorSection section, int id, float x, float width)
    {
        GameObject go = Item(section, "LavaDoor", x, 0f);
        return Obstacle<LavaDoorObstacle>(go, "LavaDoor", new Vector3(width, 30f, 2f), ("doorId", id), ("targetAnimator", Animate(go, DoorController())));
    }

    static RuntimeAnimatorController DoorController()
    {
        return new RuntimeAnimatorController().AddState("Idle", 1f, Behaviour<DoorClip>()).AddState("Open", 1f, Behaviour<DoorClip>(("open", true)))
            .AddTransition("Idle", "Open", "open");
    }

    static Theme Theme(string name, bool startable, StartSection start, BaseSection[][] groups, LevelEvent levelEvent, Color fog)
    {
        Theme theme = ScriptableObject.CreateInstance<Theme>();
        theme.name = name;
        return Build.Set(theme, ("themeName", name), ("isStartableTheme", startable), ("minThemeDistance", 1200f), ("startSection", start),
            ("sectionGroups", groups.Select(g => new Theme.SectionGroup { sections = g }).ToArray()), ("wideSectionGroups", new Theme.SectionGroup[0]),
            ("levelEventInitialDistanceDelay", 400f), ("levelEventDistancDelay", 1500f), ("levelEvents", new[] { levelEvent }), ("fogColor", fog),
            ("skybox", new Material { name = name + "Sky" }));
    }

    // what the door clips do: open lowers the door out of the way (into the lava), idle raises it again
    class DoorClip : StateMachineBehaviour
    {
        public bool open = false;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Vector3 p = animator.transform.localPosition;
            animator.transform.localPosition = new Vector3(p.x, open ? -40f : 0f, p.z);
        }
    }
}
