/*
 * Records the current run into GameManager's RunData and reports its progress to the
 * ObjectiveManager. EndRun settles the missions finished in the run, reports achievements and
 * sends the run to the leaderboards.
 */
using System.Collections.Generic;
using ObleDor.Core.Data;

public class RunManager
{
    /// <summary>
    /// Passed by ref to HandleCompletedMissions in EndRun, which may replace it; NewRun swaps in a
    /// new list rather than clearing, so a list read earlier keeps its entries.
    /// </summary>
    public List<ActiveMissionData> finishedMissions = new List<ActiveMissionData>();

    /// <summary>
    /// Run distance when the last nut was taken, the base for distance without nuts.
    /// </summary>
    private int distanceAtLastNut;
    /// <summary>
    /// Gold nuts taken in a row.
    /// </summary>
    private int goldNutCombo;

    /// <summary>
    /// Looked up on each use, so it always follows GameManager's current RunData.
    /// </summary>
    private RunData Run { get { return Singleton<GameManager>.Instance.CurrentRunData; } }
    private ObjectiveManager Objectives { get { return Singleton<GameManager>.Instance.ObjectiveManager; } }

    public void NewRun()
    {
        Run.Reset();
        finishedMissions = new List<ActiveMissionData>();
        distanceAtLastNut = 0;
        goldNutCombo = 0;
    }

    public void UpdateDistance(int total)
    {
        RunData run = Run;
        // Only a larger total counts. Going from 120 to 150 after a nut at 100 reports 30
        // travelled and 50 without nuts.
        if (total > run.distance)
        {
            Objectives.MissionDistanceTraveled(total - run.distance);
            run.distance = total;
            Objectives.MissionDistanceWithoutNuts(total - distanceAtLastNut);
        }
    }

    public void UpdateTime(float dt)
    {
        RunData run = Run;
        // Each whole second is reported once: 2.9 plus 0.3 makes 3.2, so one second is reported.
        int seconds = (int)run.time;
        run.time += dt;
        if ((int)run.time > seconds)
        {
            Objectives.MissionTimeTraveled((int)run.time - seconds);
        }
    }

    public void CollectNuts(NutType nutType)
    {
        RunData run = Run;
        int value = NutValue.GetValue(nutType);
        run.nutsCollectedValue += value;
        switch (nutType)
        {
            case NutType.Gold: run.goldNutsCollected++; break;
            case NutType.Rose: run.roseNutsCollected++; break;
            // Every type but Gold and Rose counts as a normal nut.
            default: run.normalNutsCollected++; break;
        }
        distanceAtLastNut = run.distance;
        Objectives.MissionNutsCollected(value, nutType);

        // Three gold nuts in a row report combos 1, 2 and 3; any other nut reports nothing and
        // restarts the count.
        goldNutCombo = NutType.Gold == nutType ? goldNutCombo + 1 : 0;
        if (0 < goldNutCombo)
        {
            Objectives.MissionGoldNutCombo(goldNutCombo);
        }
    }

    public void CollectPowerup(string effectName)
    {
        RunData run = Run;
        // Names outside these cases change no counter but still reach the objectives.
        switch (effectName)
        {
            case EffectNames.JetpackEffect: run.jetpacksCollected++; break;
            case EffectNames.MagnetEffect: run.magnetsCollected++; break;
            case EffectNames.MidasNutEffect: run.midasCollected++; break;
            case EffectNames.CrashHelmet: run.helmetsCollected++; break;
            case EffectNames.SlowEffect: run.slowEffectsCollected++; break;
            case EffectNames.SpiderWebEffect: run.spiderWebsHit++; break;
            case EffectNames.BeehivePoison: run.beehivesHit++; break;
        }
        Objectives.MissionCollectPowerup(effectName);
    }

    public void Collision(string source)
    {
        Objectives.MissionCollision(source);
    }

    public void EndRun()
    {
        Objectives.HandleCompletedMissions(ref finishedMissions);
        Objectives.ReportAchievementProgress();
        // Leaderboards get the run's nut value as collected, before PlayerData doubles it for the
        // wallet.
        LeaderboardDataList.Instance.Report(LeaderboardType.Distance, Run.distance);
        LeaderboardDataList.Instance.Report(LeaderboardType.Nuts, Run.nutsCollectedValue);
    }
}
