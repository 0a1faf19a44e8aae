/*
 * Maps exact, case-sensitive label strings to objective enums; any string that matches no label is
 * logged and mapped to the Invalid member of that enum.
 */
using System;
using UnityEngine;

public static class ObjectiveUtil {

	public static ObjectiveType GetObjectiveType(string s) {
		// The labels follow no single pattern. Most are spaced words, but the collision, purchase,
		// spend and store labels are written as joined words. Several near-miss labels differ from
		// their types, such as "Radiation Barrel Miss" and "Cacti Near Miss", and "Rose Nuts
		// Collected" maps to RoseNutCollected, so callers must use these exact strings.
		switch (s) {
			case "Distance":		return ObjectiveType.Distance;
			case "Time":			return ObjectiveType.Time;
			case "Nuts Collected":	return ObjectiveType.NutsCollected;
			case "Nuts Value":		return ObjectiveType.NutsValue;
			case "Gold Nuts Collected":	return ObjectiveType.GoldNutsCollected;
			case "Rose Nuts Collected":	return ObjectiveType.RoseNutCollected;
			case "Objective Completed":	return ObjectiveType.ObjectiveCompleted;
			case "Games Played":	return ObjectiveType.GamesPlayed;
			case "Distance without Nuts": return ObjectiveType.DistanceWithoutNuts;
			case "Gold Nut Combo":	return ObjectiveType.GoldNutCombo;
			case "Power Ups Collected": return ObjectiveType.PowerUpCollected;
			case "Jetpack Collected":	return ObjectiveType.JetpackCollected;
			case "Magnet Collected":	return ObjectiveType.MagnetCollected;
			case "Crash Helmet Collected":	return ObjectiveType.CrashHelmetCollected;
			case "Slow Effect Collected":	return ObjectiveType.SlowEffectCollected;
			case "Midas Nut Collected":		return ObjectiveType.MidasNutCollected;
			case "Fly Through":		return ObjectiveType.FlyThrough;
			case "Gondola Fly Through": return ObjectiveType.GondolaFlyThrough;
			case "Subway Fly Through":	return ObjectiveType.SubwayFlyThrough;
			case "Truck Fly Through":	return ObjectiveType.TruckFlyThrough;
			case "Desert Arch Fly Through":	return ObjectiveType.DesertArchFlyThrough;
			case "Near Misses":				return ObjectiveType.NearMisses;
			case "Tree Near Misses":		return ObjectiveType.TreeNearMisses;
			case "Lava Near Misses":		return ObjectiveType.LavaNearMisses;
			case "Owl Near Misses":			return ObjectiveType.OwlNearMisses;
			case "Cacti Near Miss":			return ObjectiveType.CactiNearMisses;
			case "Radiation Barrel Miss":	return ObjectiveType.RadiationBarrelNearMisses;
			case "Mine Cart Miss":			return ObjectiveType.MineCartNearMisses;
			case "Oil Fall Near Miss":		return ObjectiveType.OilFallNearMisses;
			case "Dynamite Balloon Near Miss": return ObjectiveType.DynamiteBalloonNearMisses;
			case "City Near Miss":			return ObjectiveType.CityNearMisses;
			case "Stalactite Near Miss":	return ObjectiveType.StalactiteNearMisses;
			case "Spider Webs Hit":			return ObjectiveType.SpiderWebsHit;
			case "Beehives Hit":			return ObjectiveType.BeehivesHit;
			case "Collisions":			return ObjectiveType.Collisions;
			case "CollisionTree":		return ObjectiveType.CollisionTree;
			case "CollisionBridge":		return ObjectiveType.CollisionBridge;
			case "CollisionRock":		return ObjectiveType.CollisionRock;
			case "CollisionBarrel":		return ObjectiveType.CollisionBarrel;
			case "CollisionDynamite":	return ObjectiveType.CollisionDynamite;
			case "CollisionOwl":		return ObjectiveType.CollisionOwl;
			case "Purchases":			return ObjectiveType.Purchases;
			case "PurchaseUpgrade":		return ObjectiveType.PurchaseUpgrade;
			case "PurchaseCosmetic":	return ObjectiveType.PurchaseCosmetic;
			case "PurchaseBoost":		return ObjectiveType.PurchaseBoost;
			case "SpendNuts":			return ObjectiveType.SpendNuts;
			case "OpenStore":			return ObjectiveType.OpenStore;
		}
		// A null string matches no case and is logged the same way, because concatenation accepts
		// null.
		Debug.Log("Unkown objective type: " + s);
		return ObjectiveType.Invalid;
	}

	public static ObjectiveTime GetObjectiveTime(string s) {
		switch (s) {
			// SingleRun objectives are the ones ObjectiveManager resets before each run; Increment
			// objectives keep their points.
			case "Increment":	return ObjectiveTime.Increment;
			case "Single Run":	return ObjectiveTime.SingleRun;
		}
		Debug.Log("Unkown objective time: " + s);
		return ObjectiveTime.Invalid;
	}

	public static ObjectivePointsDisplayType GetObjectiveDisplayType(string s) {
		switch (s) {
			// "Distance" and "Time" are matched here as display types, separately from the
			// objective types that share those labels.
			case "Standard":	return ObjectivePointsDisplayType.Standard;
			case "Distance":	return ObjectivePointsDisplayType.Distance;
			case "Time":		return ObjectivePointsDisplayType.Time;
		}
		Debug.Log("Unkown objective display type: " + s);
		return ObjectivePointsDisplayType.Invalid;
	}
}
