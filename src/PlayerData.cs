/*
 * The player's saved progress: wallet, unlocks, missions and achievements, character, lifetime
 * stats and deaths per kill source. Public and serialized fields are what JsonUtility saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ObleDor.Core.Data;

[Serializable]
public class PlayerData
{
    /// <summary>
    /// Kind of item passed to AddPurchase; every kind raises totalItemsPurchased, and only
    /// Consumerable also raises consumerablesPurchased.
    /// </summary>
    public enum PurchaseType
    {
        Gear,
        Consumerable,
        Cosmetic,
    }

    /// <summary>
    /// One entry per kill source in deaths: AddRun creates it at the first death from that source
    /// with count 0, then raises count.
    /// </summary>
    [Serializable]
    public class DeathData
    {
        public string source;
        public int count;
    }

    // Raise when saved data needs bringing up to date.
    private const int CurrentVersion = 1;

    /// <summary>
    /// Saved version of this data; NewPlayer and CheckVersion both set it to CurrentVersion.
    /// </summary>
    public int version;
    /// <summary>
    /// Wallet balance, read through Nuts; only MadePurchase, the three Add methods for nuts and
    /// AddRun change it.
    /// </summary>
    [SerializeField] private int nuts;
    /// <summary>
    /// Unlock keys, held once each by AddUnlockString; HasUnlock matches them exactly, case
    /// included.
    /// </summary>
    [SerializeField] private List<string> unlocks = new List<string>();

    public List<ActiveMissionData> activeMissions = new List<ActiveMissionData>();
    public List<ActiveAchievementData> activeAchievements = new List<ActiveAchievementData>();
    public List<int> completedMissions = new List<int>();
    public int missionsCompleted;

    public double runTime;
    public string currentCharacter;
    public string currentCharacterSkin;

    public int runs;
    public int totalDistanceTraveled;
    public int runRecordFurthestDistance;
    public int runRecordNutsCollectedValue;
    public int totalNutsCollectedValue;
    public int totalGoldNutsCollected;
    public int totalRoseNutsCollected;
    public int totalNutsSpent;
    public int jetpacksUsed;
    public int magnetsUsed;
    public int midasUsed;
    public int helmetsUsed;
    public int spiderWebsHit;
    public int beehivesHit;
    public int totalItemsPurchased;
    public int consumerablesPurchased;
    public List<DeathData> deaths = new List<DeathData>();

    public int Nuts { get { return nuts; } }

    public bool HasNutDoubler { get { return HasUnlock(GameSettings.NutDoublerToken); } }

    /// <summary>
    /// Sets the version, then lets the character list and the gameplay mod list add their starting
    /// entries to this data.
    /// </summary>
    public void NewPlayer()
    {
        version = CurrentVersion;
        Library<CharacterList>.Instance.AddNewPlayerUnlocks(this);
        GamePlayEffectModList.Instance.AddStartingMods(this);
    }

    /// <summary>
    /// Brings loaded data up to date and drops objectives that the tables no longer hold; true
    /// when anything changed.
    /// </summary>
    public bool CheckVersion()
    {
        // A version mismatch counts as a change by itself, so older saved data returns true even
        // when nothing is removed.
        bool changed = CurrentVersion != version;
        version = CurrentVersion;
        // RemoveAll returns how many entries it took out, so any removal sets changed.
        changed |= 0 < activeMissions.RemoveAll(m => null == m.MissionData);
        changed |= 0 < activeAchievements.RemoveAll(a => null == a.AchievementData);
        return changed;
    }

    public bool HasUnlock(string key)
    {
        return unlocks.Contains(key);
    }

    public void AddUnlockString(string key)
    {
        if (!unlocks.Contains(key))
        {
            unlocks.Add(key);
        }
    }

    public void AddPurchase(PurchaseType type)
    {
        totalItemsPurchased++;
        if (PurchaseType.Consumerable == type)
        {
            consumerablesPurchased++;
        }
    }

    /// <summary>
    /// With 500 nuts, a cost of 120 leaves 380 and adds 120 to totalNutsSpent.
    /// </summary>
    public void MadePurchase(int cost)
    {
        nuts -= cost;
        totalNutsSpent += cost;
    }

    public void AddNutsFromAd(int amount)
    {
        nuts += amount;
    }

    public void AddPurchasedNuts(int amount)
    {
        nuts += amount;
    }

    public void AddMissionRewardNuts(int amount)
    {
        nuts += amount;
    }

    public void AddRun(RunData run, string killSource)
    {
        runs++;
        runTime += run.time;
        totalDistanceTraveled += run.distance;
        // Records keep the larger value: a best of 900 and a run of 750 leave 900.
        runRecordFurthestDistance = Math.Max(runRecordFurthestDistance, run.distance);
        runRecordNutsCollectedValue = Math.Max(runRecordNutsCollectedValue, run.nutsCollectedValue);
        totalNutsCollectedValue += run.nutsCollectedValue;
        totalGoldNutsCollected += run.goldNutsCollected;
        totalRoseNutsCollected += run.roseNutsCollected;
        jetpacksUsed += run.jetpacksCollected;
        magnetsUsed += run.magnetsCollected;
        midasUsed += run.midasCollected;
        helmetsUsed += run.helmetsCollected;
        spiderWebsHit += run.spiderWebsHit;
        beehivesHit += run.beehivesHit;

        // The wallet gets what the end-of-round screen shows.
        nuts += run.nutsCollectedValue * (HasNutDoubler ? 2 : 1);

        // A run ended by quitting is still counted above but adds no death; the match on Quit is
        // exact, case included.
        if ("Quit" != killSource)
        {
            // The lookup ignores case, so Bee and bee share one entry, which keeps the spelling of
            // the first death.
            DeathData death = GetDeath(killSource);
            if (null == death)
            {
                death = new DeathData();
                death.source = killSource;
                deaths.Add(death);
            }
            death.count++;
        }
    }

    public DeathData GetDeath(string source)
    {
        // Null when no entry matches.
        return deaths.Find(d => string.Equals(d.source, source, StringComparison.OrdinalIgnoreCase));
    }
}
