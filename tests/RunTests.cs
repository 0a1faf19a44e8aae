// A run from Play to the end-of-round screen, and the rules of flying, nuts, power-ups, hazards and obstacles.
using System;
using ObleDor.Audio;
using UnityEngine;
using Xunit;
using AudioType = ObleDor.Audio.AudioType;
using Object = UnityEngine.Object;

public class RunTests : GameTest
{
    /// <summary>
    /// Looked up on every use, since StartRun and Replay build a new scene and a new player.
    /// </summary>
    static PlayerEntity Player => GameScene.Instance.PlayerManager.PlayerEntity;

    static RunData RunData => GameManager.Instance.CurrentRunData;

    static PlayerData PlayerData => GameManager.Instance.PlayerData;

    /// <summary>
    /// Returns the name of the enabled PlayState, or "none" if no state is enabled; the names seen
    /// here are start, play, pause and end.
    /// </summary>
    static string PlayStateName()
    {
        PlayState state = Array.Find(Object.FindObjectsOfType<PlayState>(), s => s.enabled);
        return state == null ? "none" : state.StateName;
    }

    // a seeded level, booted and played until the intro has handed over to play
    static void StartRun(ActiveMissionData extraMission = null, int seed = 1)
    {
        // The seed is set before Boot, so level generation is the same every time the test runs.
        UnityEngine.Random.InitState(seed);
        Boot();
        if (extraMission != null)
        {
            PlayerData.activeMissions.Add(extraMission);
        }
        // In the first test below, the start state is on at 2.7 s and play is on by 5.2 s, so 4.8
        // s lands inside that span.
        Run("click Play", "wait 4.8");
    }

    // one of the game's own prefabs, put ahead of the player and left a frame to start
    static GameObject Place(string path)
    {
        // Places the prefab 60 units ahead on z. The 0.05 s wait lets it start before a test moves
        // it.
        GameObject go = Object.Instantiate(Resources.Load<GameObject>(path), new Vector3(0f, 0f, 60f), Quaternion.identity);
        Program.Wait(0.05f);
        return go;
    }

    static void MoveOntoPlayer(GameObject go, float dx = 0f, float dy = 0f)
    {
        // Keeps the player's z so the object overlaps the player. dx and dy shift it sideways or
        // up, and the 0.1 s wait lets the contact be handled.
        go.transform.position = Player.transform.position + new Vector3(dx, dy, 0f);
        Program.Wait(0.1f);
    }

    /// <summary>
    /// Counts every NutCollectable in the scene that matches the predicate.
    /// </summary>
    static int Count(Predicate<NutCollectable> match)
    {
        return Array.FindAll(Object.FindObjectsOfType<NutCollectable>(), match).Length;
    }

    [Fact]
    public void PlayGoesThroughLoadingAndIntroIntoPlayAndReplayStartsAFreshRun()
    {
        UnityEngine.Random.InitState(1);
        Boot();
        // The loading text shows at 1.5 s. 1.2 s later the start state has locked the player and
        // the distance is hidden.
        Assert.Contains("Loading: Loading...", Run("click Play", "wait 1.5", "show Loading"));
        Run("wait 1.2");
        Assert.Equal("start", PlayStateName());
        Assert.True(Player.Locked);
        Assert.Contains("Distance: (not on screen)", Run("show Distance"));
        Run("wait 2.5");
        Assert.Equal("play", PlayStateName());
        Assert.False(Player.Locked);
        Assert.True(RunData.distance > 0);
        // The trailing newline makes the match exact, so a longer number that starts with the same
        // digits cannot pass.
        Assert.Contains("Distance: " + TextUtil.GetDistanceString(RunData.distance) + "\n", Run("show Distance"));

        // After 10 more seconds the run has ended and Replay is on screen. 4.5 s into the replayed
        // run, the distance has started over, between 1 and 150, and runs is 1 because only the
        // first run has finished.
        Run("wait 10", "click Replay", "wait 4.5");
        Assert.Equal("play", PlayStateName());
        Assert.Equal(1, PlayerData.runs);
        Assert.InRange(RunData.distance, 1, 150);
    }

    [Fact]
    public void SteeringHoldsTheRightEdgeWhileSectionsStreamPastUntilTheOwl()
    {
        StartRun(seed: 2);
        float startSpeed = Player.UnmodifiedSpeed;
        // Holding left for 0.2 s moves the player past x -1. The Right axis alone also steers,
        // past x 1 after a second.
        Run("axis Horizontal -1", "wait 0.2");
        Assert.True(Player.transform.position.x < -1f);
        Run("axis Horizontal 0", "axis Right 1", "wait 1", "axis Right 0");
        Assert.True(Player.transform.position.x > 1f);

        // Twenty seconds of holding right pin x at exactly 12, while the speed grows by more than
        // 5.
        string output = Run("axis Horizontal 1", "wait 20", "show Distance");
        Assert.Equal(12f, Player.transform.position.x);
        Assert.Contains("Distance: " + TextUtil.GetDistanceString(RunData.distance) + "\n", output);
        Assert.True(Player.UnmodifiedSpeed > startSpeed + 5f);
        // TimeToCoverDistance inverts DistanceCovered: the distance covered in 0.5 s maps back to
        // 0.5 s.
        Assert.Equal(0.5f, Player.TimeToCoverDistance(Player.DistanceCovered(0.5f)), 3);
        Assert.Contains("Open door: 1", output);

        // With seed 2, thirty more seconds reach the woods skybox and an owl obstacle, and the run
        // ends with death=Owl.
        output = Run("wait 30");
        Assert.Contains("Setting skybox to WoodsSky", output);
        Assert.Contains("Obstacle: owl(Clone)", output);
        Assert.Contains("death=Owl", output);
    }

    [Fact]
    public void CamerasKeepTheOffsetTheyAreSetAtAndPathsGiveWorldPointsOfTheirCurrentPoints()
    {
        Transform target = Build.Object("Target").transform;
        CameraFollow follow = Build.Add<CameraFollow>(Build.Object("Camera"), ("target", target));
        CameraFollowLookAt lookAt = Build.Add<CameraFollowLookAt>(Build.Object("LookAt"), ("target", target));
        // Both cameras take their offset from where they stand, with the target left at the
        // origin, so a second later they are still at (0,5,-10).
        follow.transform.position = lookAt.transform.position = new Vector3(0f, 5f, -10f);
        follow.SetOffset();
        lookAt.SetOffset();
        Program.Wait(1f);
        Assert.Equal(new Vector3(0f, 5f, -10f), follow.transform.position);
        Assert.Equal(new Vector3(0f, 5f, -10f), lookAt.transform.position);

        // a path kept in its own space on a moved object: its ends are world points, as its inside is
        LinearPath path = Build.Object("Path").AddComponent<LinearPath>();
        // The object sits at x 5 with points at z 0 and z 10. So z 5 gives (5,0,5), a z below the
        // start clamps to (5,0,0), and position 1 is the end, (5,0,10).
        path.transform.position = new Vector3(5f, 0f, 0f);
        path.AddPoint(Vector3.zero);
        path.AddPoint(new Vector3(0f, 0f, 10f));
        path.Recalculate();
        Assert.Equal(new Vector3(5f, 0f, 5f), path.GetPointOnZ(5f));
        Assert.Equal(new Vector3(5f, 0f, 0f), path.GetPointOnZ(-1f));
        Assert.Equal(new Vector3(5f, 0f, 10f), path.GetPosition(1f));

        Spline spline = Build.Add<Spline>(Build.Object("Spline"), ("points", new System.Collections.Generic.List<Vector3>()));
        spline.AddPoint(Vector3.zero);
        spline.AddPoint(new Vector3(0f, 0f, 10f));
        // Two points 10 apart give a length of 10.
        Assert.Equal(10f, spline.Length, 3);
        // Inserting (0,0,4) at index 1 and then deleting index 2 removes (0,0,10), which leaves
        // (0,0,4) as the end at position 1.
        spline.InsertPoint(1, new Vector3(0f, 0f, 4f));
        spline.DeletePoint(2);
        Assert.Equal(new Vector3(0f, 0f, 4f), spline.GetPosition(1f));
        // Expanding by 2 from two points gives a count of 4.
        spline.Expand(2);
        Assert.Equal(4, spline.Count);
        spline.Clear();
        // Switching the space of an empty spline must leave its length at 0.
        spline.Space = Space.World;
        Assert.Equal(0f, spline.Length);
    }

    static AudioAsset Track()
    {
        // A looping asset with a default volume of 0.5, so the channel's volume arithmetic can be
        // checked.
        return Build.Set(ScriptableObject.CreateInstance<AudioAsset>(), ("audioClip", new AudioClip()), ("loop", true), ("defaultVolume", 0.5f));
    }

    [Fact]
    public void AmbienceCrossFadesAndAStopOrAnInstantSwapLeavesNoOldTrackPlaying()
    {
        SingularAudioChannel channel = Build.Add<SingularAudioChannel>(Build.Object("Ambience"), ("audioType", AudioType.Ambient));
        channel.Init(null);
        // The sources are read once after Init and reused in both rounds of the loop: one ending
        // in Stop, one ending in an instant swap.
        AudioSource[] sources = channel.GetComponents<AudioSource>();
        AudioAsset wind = Track(), birds = Track();
        foreach (bool stop in new[] { true, false })
        {
            // Wind fades in over one second. 1.5 s later a one-second fade to birds starts, and
            // 0.3 s into it both sources are still playing.
            channel.SwapAudio(wind, 1f, 1f, true);
            Program.Wait(1.5f);
            channel.SwapAudio(birds, 1f, 1f, true);
            Program.Wait(0.3f);
            Assert.All(sources, s => Assert.True(s.isPlaying));
            if (stop)
            {
                channel.Stop();
                Assert.All(sources, s => Assert.False(s.isPlaying));
            }
            else
            {
                // A swap with no fade time leaves only one source playing. SetVolume 0.5 times the
                // asset's 0.5 default gives 0.25.
                channel.SwapAudio(wind);
                AudioSource playing = Assert.Single(sources, s => s.isPlaying);
                channel.SetVolume(0.5f);
                Assert.Equal(0.25f, playing.volume);
            }
        }
    }

    [Fact]
    public void NutsAddTheirValueAndCountAndTheDoublerDoublesTheWallet()
    {
        UnityEngine.Random.InitState(1);
        Boot();
        // The token is added before Play, so the end-of-round payout to the wallet is doubled.
        PlayerData.AddUnlockString(GameSettings.NutDoublerToken);
        Run("click Play", "wait 4.8");
        ActiveMissionData grabber = PlayerData.activeMissions.Find(m => m.ObjectiveType == ObjectiveType.NutsCollected);
        // Each prefab is placed ahead and then moved onto the player one at a time.
        GameObject nut = Place("nuts/nut"), gold = Place("nuts/gold"), rose = Place("nuts/rose");
        int value = RunData.nutsCollectedValue, normal = RunData.normalNutsCollected, points = grabber.Points;

        MoveOntoPlayer(nut);
        MoveOntoPlayer(gold);
        MoveOntoPlayer(rose);
        // A plain nut adds 1, gold adds 10 and rose adds 5. All three count one point each toward
        // the nut mission, but only the plain one counts as normal.
        Assert.Equal(value + 1 + 10 + 5, RunData.nutsCollectedValue);
        Assert.Equal(normal + 1, RunData.normalNutsCollected);
        Assert.Equal(1, RunData.goldNutsCollected);
        Assert.Equal(1, RunData.roseNutsCollected);
        Assert.Equal(points + 3, grabber.Points);
        Assert.Contains("Nuts: " + RunData.nutsCollectedValue + "\n", Run("show Nuts"));

        // Twelve seconds end the run, and the wallet receives twice the run's value.
        string end = Run("wait 12", "show Nuts");
        Assert.Equal(RunData.nutsCollectedValue * 2, PlayerData.Nuts);
        Assert.Contains("Nuts: " + PlayerData.Nuts + "\n", end);
    }

    [Fact]
    public void MagnetPullsNormalNutsButNotGoldAndMidasTurnsNutsGoldForAWhile()
    {
        StartRun();
        GameObject nut = Place("nuts/nut"), gold = Place("nuts/gold");
        // The gold nut is moved 4 to the side. With no magnet, both nuts stay put for 0.3 s.
        gold.transform.position = new Vector3(4f, 0f, 60f);
        Program.Wait(0.3f);
        Assert.True(nut.activeSelf);
        Assert.Equal(60f, nut.transform.position.z);

        GameScene.Instance.GivePlayerEffect(EffectNames.MagnetEffect);
        Program.Wait(0.6f);
        // Within 0.6 s the magnet pulls in and collects the plain nut but leaves the gold one
        // where it was.
        Assert.False(nut.activeSelf);
        Assert.Equal(new Vector3(4f, 0f, 60f), gold.transform.position);

        Assert.True(Count(n => n.IsTransmutable && !n.IsGolden) > 0);
        // Midas leaves no transmutable nut that is not golden and puts replacements in their
        // place. A second ReplaceNuts call adds none, and after 5 s every replacement is gone.
        GameScene.Instance.GivePlayerEffect(EffectNames.MidasNutEffect);
        Program.Wait(0.05f);
        Assert.Equal(0, Count(n => n.IsTransmutable && !n.IsGolden));
        int replaced = Count(n => n.isReplacement);
        Assert.True(replaced > 0);
        GameScene.Instance.GameLevelManager.CollectableSpawner.ReplaceNuts(Resources.Load<GameObject>("nuts/midas").GetComponent<NutCollectable>(), -1f);
        Assert.Equal(replaced, Count(n => n.isReplacement));
        Program.Wait(5f);
        Assert.Equal(0, Count(n => n.isReplacement));

        // a new item that overlaps a section's nut is pushed out on its own side
        Generator.StaticSection section = Build.Add<Generator.StaticSection>(Build.Object("Section"));
        section.AddCollectable(nut.GetComponent<NutCollectable>(), false);
        // A point 0.5 above the nut with radius 0.5 overlaps it, and the returned point lies
        // higher still, pushed out on the side it came from.
        Assert.True(section.PreventCollision(nut.transform.position + new Vector3(0f, 0.5f, 0f), 0.5f, true).y > nut.transform.position.y);
    }

    [Fact]
    public void SpeedBoostAndSlowTimeChangeTheSpeedForTheirTimeWithTheHudTimer()
    {
        StartRun();
        Run("axis Horizontal -1");
        // The HUD's PowerUp object is the timer, hidden until an effect runs.
        GameObject timer = GameScene.Instance.Hud.transform.Find("PowerUp").gameObject;
        Assert.False(timer.activeSelf);

        GameScene.Instance.GivePlayerEffect(EffectNames.JetpackEffect);
        Program.Wait(0.5f);
        // The jetpack gives 1.5 times the speed plus invulnerability, and both are gone again 3.5
        // s after it starts.
        Assert.Equal(Player.UnmodifiedSpeed * 1.5f, Player.CurrentSpeed, 3);
        Assert.True(Player.IsInvulnerable);
        Assert.True(timer.activeSelf);
        Program.Wait(3f);
        Assert.Equal(Player.UnmodifiedSpeed, Player.CurrentSpeed);
        Assert.False(Player.IsInvulnerable);
        Assert.False(timer.activeSelf);

        GameScene.Instance.GivePlayerEffect(EffectNames.SlowEffect);
        Program.Wait(0.5f);
        // Slow gives a quarter of the speed for the same span, and the run keeps playing
        // throughout.
        Assert.Equal(Player.UnmodifiedSpeed * 0.25f, Player.CurrentSpeed, 3);
        Assert.True(timer.activeSelf);
        Program.Wait(3f);
        Assert.Equal(Player.UnmodifiedSpeed, Player.CurrentSpeed);
        Assert.Equal("play", PlayStateName());
    }

    [Fact]
    public void SpiderWebSlowsAndBeehivePoisonsWithoutHarmUntilTheyWearOff()
    {
        StartRun();
        Run("axis Horizontal -1");
        GameObject web = Place("obstacles/web"), hive = Place("obstacles/beehive");

        // The web counts a hit and halves the speed.
        MoveOntoPlayer(web);
        Program.Wait(0.3f);
        Assert.Equal(1, RunData.spiderWebsHit);
        Assert.Equal(Player.UnmodifiedSpeed * 0.5f, Player.CurrentSpeed, 3);

        // The hive is used up on contact, spawns a PoisonCloud and disables distortion control,
        // while health stays at 1.
        MoveOntoPlayer(hive);
        Assert.Equal(1, RunData.beehivesHit);
        Assert.False(hive.activeSelf);
        Assert.NotNull(GameObject.Find("PoisonCloud"));
        Assert.True(GameScene.Instance.GameLevelManager.DisableDistortionControl);
        Assert.Equal(1, Player.CurrentHealth);

        // Seven seconds clear the cloud and restore both the control and the speed.
        Program.Wait(7f);
        Assert.Null(GameObject.Find("PoisonCloud"));
        Assert.False(GameScene.Instance.GameLevelManager.DisableDistortionControl);
        Assert.Equal(Player.UnmodifiedSpeed, Player.CurrentSpeed);
        Assert.Equal("play", PlayStateName());
    }

    [Fact]
    public void HelmetsStackToTwoAbsorbAHitWithAShortInvulnerabilityThenATreeEndsTheRun()
    {
        StartRun();
        GameScene.Instance.GivePlayerEffect(EffectNames.CrashHelmet);
        GameScene.Instance.GivePlayerEffect(EffectNames.CrashHelmet);
        // Two helmets give a health of 2.
        Assert.Equal(2, Player.CurrentHealth);

        GameObject tree = Place("obstacles/tree");
        // The first tree costs one point and gives invulnerability, so a second tree straight
        // after costs nothing.
        MoveOntoPlayer(tree);
        Assert.Equal(1, Player.CurrentHealth);
        Assert.True(Player.IsInvulnerable);
        Object.Destroy(tree);
        MoveOntoPlayer(tree = Place("obstacles/tree"));
        Assert.Equal(1, Player.CurrentHealth);
        Object.Destroy(tree);
        Program.Wait(2f);
        Assert.False(Player.IsInvulnerable);
        Assert.Equal("play", PlayStateName());
        // A helmet is regained before this hit, so the Damage call returns false and health ends
        // at 1. The wait that follows lets the invulnerability pass.
        GameScene.Instance.GivePlayerEffect(EffectNames.CrashHelmet);
        Assert.False(Player.Damage(1, null, null, "Tree"));
        Assert.Equal(1, Player.CurrentHealth);
        Program.Wait(2f);

        // With no helmet left, the next tree ends the run and records a Tree death.
        MoveOntoPlayer(Place("obstacles/tree"));
        Assert.Equal(0, Player.CurrentHealth);
        Assert.Equal("end", PlayStateName());
        Assert.Equal(1, PlayerData.GetDeath("Tree").count);
    }

    [Fact]
    public void AGondolaDoorOpensAheadABalloonRisesIntoThePathAndATornadoEndsTheRun()
    {
        StartRun();
        Run("axis Horizontal -1", "wait 1");
        GameScene.Instance.GivePlayerEffect(EffectNames.CrashHelmet);
        GameObject gondola = Place("obstacles/gondola");
        // Disabling GondolaObstacle keeps the gondola where it is put. Placed 12 ahead and 6 up,
        // one short wait drops the door from 0 to -40.
        gondola.GetComponent<GondolaObstacle>().enabled = false;
        Transform door = gondola.transform.Find("Doorway/Door");
        gondola.transform.position = Player.transform.position + new Vector3(0f, 6f, 12f);
        Assert.Equal(0f, door.localPosition.y);
        Program.Wait(0.1f);
        Assert.Equal(-40f, door.localPosition.y);
        // Flying through the open doorway costs no health.
        MoveOntoPlayer(gondola, 0f, 6f);
        Assert.Equal(2, Player.CurrentHealth);

        ActiveAchievementData explody = PlayerData.activeAchievements.Find(a => a.ObjectiveType == ObjectiveType.CollisionDynamite);
        // The balloon stays at y 0 when placed at z 60 but rises once moved to z 20. Hitting it
        // finishes the dynamite achievement and takes a point of health.
        GameObject balloon = Place("obstacles/balloon");
        Program.Wait(0.1f);
        Assert.Equal(0f, balloon.transform.position.y);
        balloon.transform.position = new Vector3(0f, 0f, 20f);
        Program.Wait(0.1f);
        Assert.True(balloon.transform.position.y > 0f);
        MoveOntoPlayer(balloon);
        Assert.True(explody.IsFinished);
        Assert.Equal(1, Player.CurrentHealth);

        // The wait lets the invulnerability from the balloon hit pass before the tornado arrives.
        Program.Wait(2f);
        MoveOntoPlayer(Place("enemies/tornado"));
        Assert.Equal("end", PlayStateName());
        Assert.Equal(1, PlayerData.GetDeath("Tornado").count);
    }

    [Fact]
    public void LeavingANearMissOrFlyThroughAreaCountsForMissionsAndAchievements()
    {
        // Objective 10 is added as an extra mission, and its points rise when a tree is passed
        // close by without being hit.
        MissionList.Instance.GetObjective(10, out ObjectiveData closeCall);
        ActiveMissionData nearMisses = new ActiveMissionData((MissionData)closeCall);
        StartRun(nearMisses);
        ActiveAchievementData gondolas = PlayerData.activeAchievements.Find(a => a.ObjectiveType == ObjectiveType.GondolaFlyThrough);

        GameObject tree = Place("obstacles/tree");
        // A tree 4.5 to the side scores nothing while it overlaps the area; the point comes only
        // once the tree is moved away to z 100.
        MoveOntoPlayer(tree, 4.5f);
        Assert.Equal(0, nearMisses.Points);
        tree.transform.position = new Vector3(0f, 0f, 100f);
        Program.Wait(0.1f);
        Assert.Equal(1, nearMisses.Points);

        GameObject gondola = Place("obstacles/gondola");
        gondola.GetComponent<GondolaObstacle>().enabled = false;
        // With the doorway off the player can pass inside. The achievement finishes only when the
        // gondola is left behind, and no health is lost.
        gondola.transform.Find("Doorway").gameObject.SetActive(false);
        MoveOntoPlayer(gondola, 0f, 6f);
        Assert.False(gondolas.IsFinished);
        gondola.transform.position = new Vector3(0f, 6f, 100f);
        Program.Wait(0.1f);
        Assert.True(gondolas.IsFinished);
        Assert.Equal(1, Player.CurrentHealth);
    }

    [Fact]
    public void PauseStopsTheRunSettingsApplyResumeAndEscapeGoOnAndQuitEndsItUnscored()
    {
        StartRun();
        // Pause sets timeScale to 0, so the distance stays the same across the next two seconds.
        Run("click Pause", "wait 2");
        int distance = RunData.distance;
        Assert.Equal("pause", PlayStateName());
        Assert.Equal(0f, Time.timeScale);
        Run("wait 2");
        Assert.Equal(distance, RunData.distance);

        // Settings opened from pause apply the music volume at once.
        Run("click Settings", "slider Music 0.3", "click Back");
        Assert.Equal(0.3f, AudioManager.GetVolume(AudioType.Music), 3);
        Run("click Resume", "wait 0.5");
        Assert.Equal("play", PlayStateName());
        Assert.True(RunData.distance > distance);
        // Escape while paused resumes the run, and P toggles pause both ways.
        Run("click Pause", "key Escape", "wait 0.5");
        Assert.Equal("play", PlayStateName());
        Run("key P", "wait 0.5");
        Assert.Equal("pause", PlayStateName());
        Run("key P", "wait 0.5");
        Assert.Equal("play", PlayStateName());

        // Quitting from pause counts the run but sends no runFinished event and records no death.
        string output = Run("click Pause", "click Quit", "wait 8", "show Distance");
        Assert.DoesNotContain("runFinished", output);
        Assert.Equal(1, PlayerData.runs);
        Assert.Empty(PlayerData.deaths);
        Assert.Contains("Distance: " + TextUtil.GetDistanceString(RunData.distance) + "\n", output);
    }

    [Fact]
    public void GameOverRecordsTheRunSavesItAndShowsIt()
    {
        UnityEngine.Random.InitState(1);
        Boot();
        string output = Run("click Play", "wait 17", "show Nuts", "show Distance");
        // With seed 1 the run hits a tree within 17 s. Its distance and nuts go into the totals
        // and the wallet, and the distance mission gets its points.
        Assert.Contains("Analytics event runFinished: distance=" + RunData.distance + ",", output);
        Assert.Contains("death=Tree", output);
        Assert.Contains("Nuts: " + RunData.nutsCollectedValue + "\n", output);
        Assert.Contains("Distance: " + TextUtil.GetDistanceString(RunData.distance) + "\n", output);
        Assert.Equal(1, PlayerData.runs);
        Assert.Equal(RunData.distance, PlayerData.totalDistanceTraveled);
        Assert.Equal(RunData.nutsCollectedValue, PlayerData.Nuts);
        Assert.Equal(1, PlayerData.GetDeath("Tree").count);
        Assert.Equal(RunData.distance, PlayerData.activeMissions.Find(m => m.ObjectiveType == ObjectiveType.Distance).Points);

        int nuts = PlayerData.Nuts;
        // After NewProcess and Boot, the run count and nuts are read back from the save folder.
        NewProcess();
        Boot();
        Assert.Equal(1, PlayerData.runs);
        Assert.Equal(nuts, PlayerData.Nuts);
    }
}
