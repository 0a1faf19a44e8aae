/*
 * Drives the booted game through its main menu with Run command strings, then checks the player
 * data that results. Each test starts from the fresh state GameTest gives it. Restart clears the
 * statics again and boots on the same save folder, so only what the game stored there survives. A
 * "wait" command advances game time. A "show" command reads back the named element's text, or
 * "(not on screen)" when that element is not shown.
 */
using System.Reflection;
using GooglePlayGames;
using ObleDor.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    // the program ends and starts again on the same save folder
    static void Restart()
    {
        NewProcess();
        Boot();
    }

    /// <summary>
    /// Looked up on every use, so after Restart it returns the newly booted game's player data and
    /// not the one from before.
    /// </summary>
    static PlayerData Player
    {
        get { return GameManager.Instance.PlayerData; }
    }

    [Fact]
    public void BootSignsInCreatesAnEquippedPlayerAndOpensTheMenuAfterTheSplash()
    {
        // Boots by hand instead of calling Boot, so the splash can be checked half a second in,
        // before the further 8 seconds have passed.
        Scenes.Add();
        SceneManager.LoadSceneAsync(GameValidator.BootScene, LoadSceneMode.Additive);
        Program.Wait(0.5f);
        Assert.Contains("Splash: Going Nuts 2", Run("show Splash"));
        Program.Wait(8f);

        Assert.True(Social.localUser.authenticated);
        Assert.Equal(GameSettings.MissionCount, Player.activeMissions.Count);
        Assert.NotEmpty(Player.activeAchievements);
        Assert.Equal(Player.currentCharacter, GameManager.Instance.CurrentCharacter.CharacterId);
        Assert.NotNull(GameManager.Instance.CurrentCharacterSkin);
        Assert.NotNull(MainMenuScene.Instance.PlayerManager.PlayerEntity);
        Assert.Contains("Splash: (not on screen)", Run("show Splash"));
        // The mission display joins its entries with " | ", so splitting it gives one piece per
        // active mission.
        Assert.Equal(GameSettings.MissionCount, Run("show Mission").Split(" | ").Length);
    }

    [Fact]
    public void NutsFromAnAdAreThereAfterARestart()
    {
        Boot();
        // Watching the store's ad grants 200 nuts, and that value must hold both in memory and
        // after Restart.
        Run("click Store", "wait 1", "click Watch", "wait 0.5");
        Assert.Equal(200, Player.Nuts);

        Restart();
        Assert.Equal(200, Player.Nuts);
        Assert.Contains("Nuts: 200", Run("click Store", "wait 1", "show Nuts"));
    }

    [Fact]
    public void ResetFromSettingsAsksThenClearsProgressButKeepsTheNutDoubler()
    {
        Boot();
        Player.AddUnlockString(GameSettings.NutDoublerToken);
        // With the doubler token added first, the same single ad gives 400 instead of the 200 of
        // the test above.
        Run("click Store", "wait 1", "click Watch", "wait 0.5", "click Back", "wait 1", "click Settings", "wait 1");
        Assert.Equal(400, Player.Nuts);

        Assert.Contains("Heading: Reset Account?", Run("click Reset", "wait 0.5", "show Heading"));
        Run("click No", "wait 0.5");
        Assert.Equal(400, Player.Nuts);
        // Only Yes resets. Nuts drop to 0, the doubler unlock stays, the missions are refilled to
        // the full count, and the menu's Store button can be reached again.
        Run("click Reset", "wait 0.5", "click Yes", "wait 3");
        Assert.Equal(0, Player.Nuts);
        Assert.True(Player.HasNutDoubler);
        Assert.Equal(GameSettings.MissionCount, Player.activeMissions.Count);
        Assert.DoesNotContain("no Button", Run("click Store"));

        // After Restart the saved state is the reset one, not the 400 nuts from before.
        Restart();
        Assert.Equal(0, Player.Nuts);
        Assert.True(Player.HasNutDoubler);
    }

    [Fact]
    public void MainMenuOpensStoreSettingsAndARunThenComesBackFromTheEndOfRound()
    {
        Boot();
        // play is ignored once the menu is on its way to the store
        Assert.Contains("Nuts: 0", Run("click Store", "click Play", "wait 4", "show Nuts"));
        // A null GameScene.Instance shows that no run began.
        Assert.True(GameScene.Instance == null);
        Assert.Contains("Master: 1", Run("click Back", "wait 1", "click Settings", "wait 1", "show Master"));
        Run("click Back", "wait 1", "click Play", "wait 6");
        Assert.True(GameScene.Instance != null);

        // Quitting from pause lands on the end-of-round screen, which has no Store button until
        // Back returns to the menu.
        string end = Run("click Pause", "wait 1", "click Quit", "wait 4", "show Distance", "click Store");
        Assert.True(GameScene.Instance == null);
        Assert.Matches(@"Distance: \d+m", end);
        Assert.Contains("no Button named Store on screen", end);
        Assert.DoesNotContain("no Button", Run("click Back", "wait 2", "click Store"));
    }

    [Fact]
    public void AStateLeftBeforeItsSceneHasLoadedHasItUnloadedOnceLoaded()
    {
        // Registers a scene named Extra whose loading creates an object named Loaded, so its
        // absence later shows that the scene was unloaded.
        Host.AddScene("Extra", () => Build.Object("Loaded"));
        GameObject go = Build.Object("States");
        Build.Add<MainMenuGameState>(Build.Object("Extra", go.transform), ("stateName", "extra"), ("sceneName", "Extra"));
        Build.Add<MainMenuGameState>(Build.Object("Plain", go.transform), ("stateName", "plain"));
        StateController states = Build.Add<StateController>(go, ("loadStateOnStart", false));
        // Switching to plain straight after asking for extra leaves extra while its scene is still
        // loading. After the wait that scene must not be valid, and its object must be gone.
        states.LoadState("extra");
        states.LoadState("plain");
        Program.Wait(0.1f);
        Assert.False(SceneManager.GetSceneByName("Extra").IsValid());
        Assert.Null(GameObject.Find("Loaded"));
    }

    [Fact]
    public void SettingsKeepVolumesAcrossARestartAndToggleVrSignOutAndGoBack()
    {
        Boot();
        // Music is set to 0.3 and VR is turned on. The second VR click turns it off again, and
        // SignOut ends the social session.
        Run("click Settings", "wait 1", "slider Music 0.3", "click VR");
        Assert.True(GvrViewer.Instance.VRModeEnabled);
        Run("click VR", "click SignOut");
        Assert.False(GvrViewer.Instance.VRModeEnabled);
        Assert.False(Social.localUser.authenticated);
        Assert.DoesNotContain("no Button", Run("click Back", "wait 1", "click Store"));

        // Only Music was changed, so after Restart it reads 0.3 while Master still reads 1.
        Restart();
        string shown = Run("click Settings", "wait 1", "show Music", "show Master");
        Assert.Contains("Music: 0.3", shown);
        Assert.Contains("Master: 1", shown);
    }

    [Fact]
    public void AchievementsAndLeaderboardsShowWhenSignedInElseSignIn()
    {
        Boot();
        Assert.Contains("Achievements UI", Run("click Achievements"));
        Assert.Contains("Leaderboards UI", Run("click Leaderboards"));

        // Once signed out, clicking either button opens no UI but leaves the user authenticated
        // again, so the click signs in instead.
        PlayGamesPlatform.Instance.SignOut();
        string shown = Run("click Achievements");
        Assert.DoesNotContain("Achievements UI", shown);
        Assert.True(Social.localUser.authenticated);
        PlayGamesPlatform.Instance.SignOut();
        Assert.DoesNotContain("Leaderboards UI", Run("click Leaderboards"));
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void EscapeBacksOutOfTheStoreThenAsksBeforeQuitting()
    {
        // The finally block puts QuitRequested back, so a quit asked for here does not carry into
        // later tests.
        try
        {
            Boot();
            // Escape first leaves the store and then the settings screen, so neither the heading
            // nor the Master slider is left on screen.
            string back = Run("click Store", "wait 1", "key Escape", "wait 1", "click Settings", "wait 1", "key Escape", "wait 1", "show Heading", "show Master");
            Assert.DoesNotContain("no Button", back);
            Assert.Contains("Heading: (not on screen)", back);
            Assert.Contains("Master: (not on screen)", back);

            // At the menu itself, Escape opens an exit dialog. No closes it without quitting, and
            // Yes sets QuitRequested.
            Assert.Contains("Heading: Exit Game", Run("key Escape", "wait 0.5", "show Heading"));
            Assert.Contains("Heading: (not on screen)", Run("click No", "wait 0.5", "show Heading"));
            Assert.False(Application.QuitRequested);
            Run("key Escape", "wait 0.5", "click Yes");
            Assert.True(Application.QuitRequested);
        }
        finally
        {
            Application.QuitRequested = false;
        }
    }
}
