/*
 * On enable, shows one player statistic picked at random and formatted with its display string.
 * GetString draws entries from the stats array at random, reads the matching PlayerData counter,
 * and takes the first one with a positive value. If none is found within 100 draws, or there is no
 * player data or no stats, it returns missingDataString.
 */
using System;
using UnityEngine;
using TMPro;

public class RandomStatDisplay : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI textDisplay = null;
	[SerializeField] private string missingDataString = null;
    [SerializeField] private StatInfo[] stats = null;

    void OnEnable()
    {
    	textDisplay.text = GetString();
    }

    string GetString()
    {
    	string output = String.Empty;
    	bool foundValue = false;
    	// Caps the random draws; when every stat is zero, all 100 draws are used and the fallback
    	// is returned.
    	int maxLoopCount = 100;
    	long value = 0;
    	PlayerData.DeathData death = null;

    	// IsActive is checked first, so the fallback can be shown when no GameManager exists.
    	PlayerData playerData = ObleDor.Core.Data.Singleton<GameManager>.IsActive ? ObleDor.Core.Data.Singleton<GameManager>.Instance.PlayerData : null;

    	if(null == playerData || 0 == stats.Length)
    	{
    		return missingDataString;
    	}

    	while(false == foundValue && maxLoopCount > 0)
    	{
    		maxLoopCount--;

    		// The integer Range excludes its upper bound, giving indices 0 to Length - 1; the same
    		// entry can be drawn again.
    		StatInfo stat = stats[UnityEngine.Random.Range(0, stats.Length)];
    		switch(stat.statType)
    		{
	    		case StatType.DistanceTotal: 				value = playerData.totalDistanceTraveled; break;
	    		case StatType.Runs: 						value = playerData.runs; break;
	    		case StatType.RunsFurthestDistance:			value = playerData.runRecordFurthestDistance; break;
	    		case StatType.RunsNutsCollected:			value = playerData.runRecordNutsCollectedValue; break;
	    		case StatType.NutsTotal:					value = playerData.totalNutsCollectedValue; break;
	    		case StatType.NutsGold: 					value = playerData.totalGoldNutsCollected; break;
	    		case StatType.NutsRoseGold: 				value = playerData.totalRoseNutsCollected; break;
	    		case StatType.NutsSpent:					value = playerData.totalNutsSpent; break;
	    		case StatType.UsedJetpacks:					value = playerData.jetpacksUsed; break;
	    		case StatType.UsedMagnets:					value = playerData.magnetsUsed; break;
	    		case StatType.UsedMidas:					value = playerData.midasUsed; break;
	    		case StatType.UsedHelmets:					value = playerData.helmetsUsed; break;
	    		case StatType.CollisionSpiderWeb:			value = playerData.spiderWebsHit; break;
	    		case StatType.CollisionBeehive:				value = playerData.beehivesHit; break;
	    		// Death counts are looked up by name; a missing entry leaves value as it was,
	    		// which cannot be positive here because a positive value ends the loop.
	    		case StatType.CollisionTree:				death = playerData.GetDeath("tree");	if (null != death) { value = death.count; }; break;
	    		case StatType.CollisionOwl:					death = playerData.GetDeath("Owl");		if (null != death) { value = death.count; }; break;
	    		case StatType.CollisionDynamite:			death = playerData.GetDeath("dynamite");if (null != death) { value = death.count; }; break;
	    		case StatType.StoreItemsPurchased:			value = playerData.totalItemsPurchased; break;
	    		case StatType.StoreConsumerablesPurchased:	value = playerData.consumerablesPurchased; break;
    		}

    		if(value > 0)
    		{
    			// Example: "{0} run{s}" gives "1 run" for value 1 and "1,234 runs" for 1234 in an
    			// English culture, since N0 adds group separators and no decimals.
    			output = stat.displayString.Replace("{0}", value.ToString("N0"));
    			output = output.Replace("{s}", (1 == value ? string.Empty : "s"));
    			foundValue = true;
    		}
    	}

    	return foundValue ? output : missingDataString;
    }

    public enum StatType
    {
    	DistanceTotal,
    	Runs,
    	RunsFurthestDistance,
    	RunsNutsCollected,
    	NutsTotal,
    	NutsGold,
    	NutsRoseGold,
    	NutsSpent,
    	UsedJetpacks,
    	UsedMagnets,
    	UsedMidas,
    	UsedHelmets,
    	CollisionSpiderWeb,
    	CollisionBeehive,
    	CollisionTree,
    	CollisionOwl,
    	CollisionDynamite,
    	StoreItemsPurchased,
    	StoreConsumerablesPurchased
    }

    /// <summary>
    /// Serializable, so stat entries can be edited as an array in the inspector.
    /// </summary>
    [Serializable]
    public class StatInfo
    {
    	public StatType statType;
    	public string displayString;
    }
}
