/*
 * Checks how missions progress, pay out and are replaced, and what a run reports to the social
 * platform's achievements and leaderboards. Some tests play seeded runs through Run commands.
 * Others call the objective manager directly. They then compare the active mission ids, the
 * completed list and the nuts paid.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class MissionTests : GameTest
{
    /// <summary>
    /// Returns the ids in list order, which the tests compare against exact arrays.
    /// </summary>
    static int[] MissionIds(PlayerData player)
    {
        return player.activeMissions.Select(m => m.MissionId).ToArray();
    }

    [Fact]
    public void ThirdRunCompletesFrequentFlyerPaysItAndRefills()
    {
        Boot();
        PlayerData player = GameManager.Instance.PlayerData;
        Assert.Equal(new[] { 1, 2, 3 }, MissionIds(player));
        Assert.Equal(16, player.activeAchievements.Count);
        // The seed is set after Boot, so the three runs that follow play out the same way every
        // time.
        UnityEngine.Random.InitState(5);

        string shown = Run("show Mission", "click Play", "wait 20", "click Replay", "wait 25", "click Replay", "wait 25", "show Mission");

        Assert.Contains("Mission: Nut Grabber | Take Flight | Frequent Flyer", shown);
        Assert.Contains("Mission: Nut Grabber | Take Flight | Hang Time", shown);
        Assert.Equal(new[] { 1, 2, 4 }, MissionIds(player));
        Assert.Equal(new List<int> { 3 }, player.completedMissions);
        Assert.Equal(3, player.runs);
        // The wallet holds every nut collected over the runs plus the 75 paid for the completed
        // mission.
        Assert.Equal(player.totalNutsCollectedValue + 75, player.Nuts);
        // a single-run mission counts this run only
        Assert.Equal(GameManager.Instance.CurrentRunData.nutsCollectedValue, player.activeMissions[0].Points);
    }

    [Fact]
    public void FinishedMissionPaysOnceAndMakesRoomForOneNotYetCompleted()
    {
        Boot();
        PlayerData player = GameManager.Instance.PlayerData;
        ObjectiveManager objectives = GameManager.Instance.ObjectiveManager;
        // Marking 4 as already completed makes the refill skip it, so 5 takes the freed slot.
        player.completedMissions.Add(4);
        List<ActiveMissionData> finished = new List<ActiveMissionData>();

        objectives.MissionGamePlayed();
        objectives.MissionGamePlayed();
        objectives.MissionGamePlayed();
        // Three plays finish mission 3. The fourth play and the second handling must not pay it
        // again, so only one finished entry and one payment of 75 appear.
        objectives.HandleCompletedMissions(ref finished);
        objectives.MissionGamePlayed();
        objectives.HandleCompletedMissions(ref finished);

        Assert.Equal(new[] { 3 }, finished.Select(m => m.MissionId));
        Assert.Equal(new[] { 1, 2, 5 }, MissionIds(player));
        Assert.Equal(75, player.Nuts);
        Assert.Equal(1, player.missionsCompleted);
    }

    [Fact]
    public void RunReportsAchievementsAndLeaderboardsToSocial()
    {
        Boot();
        UnityEngine.Random.InitState(5);
        Run("click Play", "wait 20");
        RunData run = GameManager.Instance.CurrentRunData;
        Assert.True(run.distance > 0 && run.nutsCollectedValue > 0);

        IAchievement[] achievements = null;
        Social.LoadAchievements(a => achievements = a);
        Assert.Equal(16, achievements.Length);
        // Percent completed equals distance divided by 1000, compared to three decimal places; a
        // 250 m run would give 0.25.
        Assert.Equal(run.distance / 1000.0, achievements.Single(a => a.id == "YOUR_ACHIEVEMENT_ID_ULTIMATE_GLIDER").percentCompleted, 3);
        Assert.Equal(10.0, achievements.Single(a => a.id == "YOUR_ACHIEVEMENT_ID_FACE_PALM").percentCompleted, 3);
        Assert.Equal(run.distance, Best("YOUR_LEADERBOARD_ID_DISTANCE"));
        Assert.Equal(run.nutsCollectedValue, Best("YOUR_LEADERBOARD_ID_NUTS"));
    }

    [Fact]
    public void TenthStoreVisitUnlocksGawkerAtOnce()
    {
        Boot();
        // Ten store visits in a row must complete the achievement at once, without any run ending.
        for (int i = 0; i < 10; i++)
        {
            Run("click Store", "wait 1", "click Back", "wait 1");
        }

        IAchievement[] achievements = null;
        Social.LoadAchievements(a => achievements = a);
        Assert.True(achievements.Single(a => a.id == "YOUR_ACHIEVEMENT_ID_GAWKER").completed);
    }

    [Fact]
    public void MissionFinishedDuringARunShowsItsPopup()
    {
        Boot();
        UnityEngine.Random.InitState(1);
        Run("click Play", "axis Horizontal 1");
        string shown = "";
        // Polls in steps of 0.1 s, at most 300 times (30 s in all), until the popup's Detail text
        // names the mission.
        for (int i = 0; i < 300 && !shown.Contains("Detail: Nut Grabber"); i++)
        {
            shown = Run("wait 0.1", "show Detail");
        }

        Assert.Contains("Detail: Nut Grabber", shown);
    }

    /// <summary>
    /// Reads the single score posted to a board. If the callback has not run before the method
    /// returns, the result is -1.
    /// </summary>
    static long Best(string board)
    {
        long best = -1;
        Social.LoadScores(board, s => best = s.Single().value);
        return best;
    }
}
