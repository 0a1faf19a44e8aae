/*
 * Routes gameplay and store events to the player's active missions and achievements. Each event
 * method maps an event to one or more objective types, and every report goes to both lists, either
 * adding an amount or setting an absolute value. Only matching, unfinished objectives change, and
 * HandleComplete runs on the one that has just finished. PrepareMissionsForRun zeroes single-run
 * objectives before a run; HandleCompletedMissions pays out finished missions, removes them and
 * refills the list.
 */
using UnityEngine;
using System.Collections.Generic;
using ObleDor.Core;
using ObleDor.Core.Debug;
using ObleDor.Core.Data;
using ObleDor.Core.Generic.DataStructures;

public class ObjectiveManager {
	public PlayerData playerData;

	public void PrepareMissionsForRun() {
        for (int i = 0; i < playerData.activeMissions.Count; i++) {
			ActiveMissionData activeMission = playerData.activeMissions[i];
            // Only single-run objectives are zeroed; objectives with Increment time keep their
            // points across runs.
            if (activeMission.MissionData.time == ObjectiveTime.SingleRun) {
                activeMission.Reset();
            }
        }

        foreach (ActiveAchievementData activeAchievement in playerData.activeAchievements) {
            if (activeAchievement.AchievementData.time == ObjectiveTime.SingleRun) {
                activeAchievement.Reset();
            }
        }
    }

	public void MissionDistanceTraveled(int distance) {
		ReportIncrementProgress(ObjectiveType.Distance, distance);
	}

	public void MissionTimeTraveled(int time) {
		ReportIncrementProgress(ObjectiveType.Time, time);
	}

	public void MissionNutsCollected(int value, NutType nutType) {
		// One nut reports up to three types: a count of 1, its value, and a per-kind count for
		// gold or rose nuts. A gold nut worth 5 adds 1 to NutsCollected, 5 to NutsValue and 1 to
		// GoldNutsCollected.
		ReportIncrementProgress(ObjectiveType.NutsCollected, 1);
		ReportIncrementProgress(ObjectiveType.NutsValue, value);
		switch (nutType) {
			case NutType.Gold:
				ReportIncrementProgress(ObjectiveType.GoldNutsCollected, 1);
				break;
			case NutType.Rose:
				ReportIncrementProgress(ObjectiveType.RoseNutCollected, 1);
				break;
		}
	}

	public void MissionCollectPowerup(string effectName) {
		// Every powerup counts once in general, then the exact, case-sensitive effect name selects
		// a specific counter. Unknown names count only in general, and the spiderweb and
		// beehivePoison names feed the hit counters.
		ReportIncrementProgress(ObjectiveType.PowerUpCollected, 1);
		switch (effectName) {
			case "speedBoost":
				ReportIncrementProgress(ObjectiveType.JetpackCollected, 1);
				break;
			case "magnet":
				ReportIncrementProgress(ObjectiveType.MagnetCollected, 1);
				break;
			case "midasNut":
				ReportIncrementProgress(ObjectiveType.MidasNutCollected, 1);
				break;
			case "slowEffect":
				ReportIncrementProgress(ObjectiveType.SlowEffectCollected, 1);
				break;
			case "crashHelmet":
				ReportIncrementProgress(ObjectiveType.CrashHelmetCollected, 1);
				break;
			case "spiderweb":
				ReportIncrementProgress(ObjectiveType.SpiderWebsHit, 1);
				break;
			case "beehivePoison":
				ReportIncrementProgress(ObjectiveType.BeehivesHit, 1);
				break;
		}
	}

	public void MissionGamePlayed() {
		ReportIncrementProgress(ObjectiveType.GamesPlayed, 1);
	}

	public void MissionDistanceWithoutNuts(int amount) {
		// These types use Set, so the amount replaces the stored points rather than adding to
		// them.
		ReportSetProgress(ObjectiveType.DistanceWithoutNuts, amount);
	}

	public void MissionGoldNutCombo(int amount) {
		ReportSetProgress(ObjectiveType.GoldNutCombo, amount);
	}

	public void MissionNearMiss(NearMissType nearMissType) {
		// Unlisted near-miss kinds count only toward NearMisses.
		ReportIncrementProgress(ObjectiveType.NearMisses, 1);
		switch (nearMissType) {
			case NearMissType.Tree:
				ReportIncrementProgress(ObjectiveType.TreeNearMisses, 1);
				break;
			case NearMissType.Lava:
				ReportIncrementProgress(ObjectiveType.LavaNearMisses, 1);
				break;
			case NearMissType.Owl:
				ReportIncrementProgress(ObjectiveType.OwlNearMisses, 1);
				break;
			case NearMissType.MineCart:
				ReportIncrementProgress(ObjectiveType.MineCartNearMisses, 1);
				break;
			case NearMissType.City:
				ReportIncrementProgress(ObjectiveType.CityNearMisses, 1);
				break;
			case NearMissType.Cactus:
				ReportIncrementProgress(ObjectiveType.CactiNearMisses, 1);
				break;
			case NearMissType.DynamiteBalloon:
				ReportIncrementProgress(ObjectiveType.DynamiteBalloonNearMisses, 1);
				break;
			case NearMissType.Stalactite:
				ReportIncrementProgress(ObjectiveType.StalactiteNearMisses, 1);
				break;
			case NearMissType.RadiationBarrel:
				ReportIncrementProgress(ObjectiveType.RadiationBarrelNearMisses, 1);
				break;
			case NearMissType.OilFall:
				ReportIncrementProgress(ObjectiveType.OilFallNearMisses, 1);
				break;
		}
	}

	public void MissionFlyThrough(FlyThroughType flyThroughType) {
		ReportIncrementProgress(ObjectiveType.FlyThrough, 1);
		switch (flyThroughType) {
			case FlyThroughType.Gondola:
				ReportIncrementProgress(ObjectiveType.GondolaFlyThrough, 1);
				break;
			case FlyThroughType.Subway:
				ReportIncrementProgress(ObjectiveType.SubwayFlyThrough, 1);
				break;
			case FlyThroughType.Truck:
				ReportIncrementProgress(ObjectiveType.TruckFlyThrough, 1);
				break;
			case FlyThroughType.DesertArch:
				ReportIncrementProgress(ObjectiveType.DesertArchFlyThrough, 1);
				break;
		}
	}

	public void MissionCollision(string collisionObject) {
		// Lowercasing makes the match case-insensitive; a null name throws here before anything is
		// reported.
		string lowerCaseCollision = collisionObject.ToLower();
		ReportIncrementProgress(ObjectiveType.Collisions, 1);
		switch(lowerCaseCollision) {
            case "tree":
                ReportIncrementProgress(ObjectiveType.CollisionTree, 1);
                break;
            case "bridge":
                ReportIncrementProgress(ObjectiveType.CollisionBridge, 1);
                break;
            case "rock":
                ReportIncrementProgress(ObjectiveType.CollisionRock, 1);
                break;
            case "barrel":
                ReportIncrementProgress(ObjectiveType.CollisionBarrel, 1);
                break;
            case "dynamite":
                ReportIncrementProgress(ObjectiveType.CollisionDynamite, 1);
                break;
            case "owl":
                ReportIncrementProgress(ObjectiveType.CollisionOwl, 1);
                break;
        }
	}

	public void ReportPurchase(ObjectiveType purchaseType, int nuts) {
		// The caller's purchaseType is reported directly as its own objective type, and the nuts
		// spent are added to SpendNuts.
		ReportIncrementProgress(ObjectiveType.Purchases, 1);
		ReportIncrementProgress(purchaseType, 1);
		ReportIncrementProgress(ObjectiveType.SpendNuts, nuts);
	}

	public void OpenedStore() {
		ReportIncrementProgress(ObjectiveType.OpenStore, 1);
	}

	private void ReportIncrementProgress(ObjectiveType objectiveType, int amount) {
		// Missions are updated before achievements for the same report.
		ReportIncrementList<ActiveMissionData>(playerData.activeMissions, objectiveType, amount);
		ReportIncrementList<ActiveAchievementData>(playerData.activeAchievements, objectiveType, amount);
	}

	private void ReportIncrementList<T>(List<T> objectives, ObjectiveType objectiveType, int amount) where T : BaseActiveObjectiveData {
		for (int i = 0; i < objectives.Count; i++) {
			T activeObjective = objectives[i];
                // Finished objectives are skipped, so HandleComplete fires only on the report that
                // finishes an objective.
                if (activeObjective.ObjectiveType == objectiveType && !activeObjective.IsFinished) {
                    activeObjective.Increment(amount);
                    if (activeObjective.IsFinished) {
                        activeObjective.HandleComplete();
                    }
                }
		}
	}

	private void ReportSetProgress(ObjectiveType objectiveType, int amount) {
		ReportSetList<ActiveMissionData>(playerData.activeMissions, objectiveType, amount);
		ReportSetList<ActiveAchievementData>(playerData.activeAchievements, objectiveType, amount);
	}

	private void ReportSetList<T>(List<T> objectives, ObjectiveType objectiveType, int amount) where T : BaseActiveObjectiveData {
		for (int i = 0; i < objectives.Count; i++) {
			T activeObjective = objectives[i];
            if (activeObjective.ObjectiveType == objectiveType && !activeObjective.IsFinished) {
                activeObjective.Set(amount);
                if (activeObjective.IsFinished) {
                    activeObjective.HandleComplete();
                }
            }
		}
	}

	/// <summary>
	/// Pass a null list to skip collecting. Each finished mission is paid and recorded inside the
	/// loop, and removal happens afterwards in one pass so the loop's indices stay valid.
	/// </summary>
	public void HandleCompletedMissions(ref List<ActiveMissionData> finishedMissions) {
        List<ActiveMissionData> activeMissions = playerData.activeMissions;
        for (int i = 0; i < activeMissions.Count; i++) {
            ActiveMissionData activeMission = activeMissions[i];
            if (activeMission.IsFinished) {
                CompleteMission(activeMission);
                if (finishedMissions != null) {
                    finishedMissions.Add(activeMission);
                }
            }
        }
        playerData.activeMissions.RemoveAll(m => { return true == m.IsFinished; });
        // Refills after removal, so completed missions are replaced right away.
        PopulateMissions();
    }

    public void CompleteMission(ActiveMissionData activeMission) {
        Debugger.Log("Completed mission: " + activeMission.MissionId);

        playerData.completedMissions.Add(activeMission.MissionId);
        playerData.AddMissionRewardNuts(activeMission.MissionData.reward);
        playerData.missionsCompleted++;

        // Only achievements receive ObjectiveCompleted; missions never count toward other
        // missions.
        ReportIncrementList<ActiveAchievementData>(playerData.activeAchievements, ObjectiveType.ObjectiveCompleted, 1);
    }

    public void PopulateMissions() {
        // Refills only while fewer than GameSettings.MissionCount missions are active.
        if (playerData.activeMissions.Count < GameSettings.MissionCount) {
            MissionList.Instance.PopulateMissions(playerData.completedMissions, playerData.activeMissions);
        }
    }

    public void PopulateAchievements() {
        AchievementList.Instance.PopulateAchievements(playerData.activeAchievements);
    }

	public void ReportAchievementProgress() {
		for (int i = 0; i < playerData.activeAchievements.Count; i++) {
			ActiveAchievementData activeAchievement = playerData.activeAchievements[i];
            // Only unfinished achievements are asked to report their progress.
            if (!activeAchievement.IsFinished) {
                activeAchievement.Report();
            }
		}
	}
}
