/*
 * ScriptableObject asset holding one array of mods per effect kind, loaded lazily into a static
 * instance from the asset named gamePlayEffectModList. Callers use it to apply owned mods, find an
 * effect's unlock mod, list an effect's upgrades by effect name, seed a new player's default mods,
 * or check whether a guid is already taken. The guid helpers and the starting-mod pass accept a
 * null array as empty.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "gamePlayEffectModList", menuName = "Libary/Mod List")]
public class GamePlayEffectModList : ScriptableObject {
    [SerializeField]
    private EffectModUnlock[] unlocks;
    [SerializeField]
    private SpeedBoostEffectMod[] speedBoostMods;
    [SerializeField]
    private CrashHelmetEffectMod[] crashHelmetEffectMods;
    [SerializeField]
    private CollectableMagnetEffectMod[] collectableMagnetEffectMods;
    [SerializeField]
    private SlowTimeEffectMod[] slowTimeEffectMods;
    [SerializeField]
    private ReplacementNutEffectMod[] replacementNutEffectMods;


    public EffectModUnlock[] Unlocks { get { return unlocks; } }
    public SpeedBoostEffectMod[] SpeedBoostMods { get { return speedBoostMods; } }
    public CrashHelmetEffectMod[] CrashHelmetEffectMods { get { return crashHelmetEffectMods; } }
    public CollectableMagnetEffectMod[] CollectableMagnetEffectMods { get { return collectableMagnetEffectMods; } }
    public SlowTimeEffectMod[] SlowTimeEffectMods { get { return slowTimeEffectMods; } }
    public ReplacementNutEffectMod[] ReplacementNutEffectMods { get { return replacementNutEffectMods; } }

    /// <summary>
    /// Cached asset; stays null until Instance or Load is first used.
    /// </summary>
    static GamePlayEffectModList instance = null;
    public static GamePlayEffectModList Instance {
        get {
            if (null == instance) {
                Load();
            }
            return instance;
        }
    }

    public static void Load() {
        if (null == instance) {
            // Does nothing once an instance is cached, so repeated calls load the asset once.
            AssetManager.LoadAsset("gamePlayEffectModList", out instance);
        }
    }

    public bool GetUnlockMod(string effectName, out EffectModUnlock retMod) {
        // Linear search of the unlock mods; the first one naming the effect wins.
        for (int i = 0; i < unlocks.Length; ++i) {
            EffectModUnlock mod = unlocks[i];
            if (mod.EffectName == effectName) {
                retMod = mod;
                return true;
            }
        }
        retMod = null;
        return false;
    }

    /// <summary>
    /// Linear search by guid; a null list or no match gives false and null.
    /// </summary>
    private bool GetMod<T>(string guid, T[] list, out T ret) where T : GamePlayEffectMod {
        if (list != null) {
            for (int i = 0; i < list.Length; ++i) {
                T mod = list[i];
                if (mod.Guid == guid) {
                    ret = mod;
                    return true;
                }
            }
        }
        ret = null;
        return false;
    }

    /// <summary>
    /// Adds the starting mods to the player data
    /// </summary>
    public void AddStartingMods(PlayerData playerData) {
        AddStartingMods(playerData,unlocks);
        AddStartingMods(playerData, SpeedBoostMods);
        AddStartingMods(playerData, crashHelmetEffectMods);
        AddStartingMods(playerData, collectableMagnetEffectMods);
        AddStartingMods(playerData, slowTimeEffectMods);
        AddStartingMods(playerData, replacementNutEffectMods);
    }

    /// <summary>
    /// Adds the starting mods to the player data
    /// </summary>
    private void AddStartingMods<T>(PlayerData playerData, T[] list) where T : GamePlayEffectMod {
        if (list != null) {
            for (int i = 0; i < list.Length; ++i) {
                T mod = list[i];
                // Each default mod records its guid and one Gear purchase, so three default mods
                // add three purchases.
                if (mod.UnlockedByDefault) {
                    playerData.AddUnlockString(mod.Guid);
                    playerData.AddPurchase(PlayerData.PurchaseType.Gear);
                }
            }
        }
    }

    public GamePlayEffectMod[] GetMods(string effectName) {
        // Maps an effect name to its upgrade list, without unlock mods; for example "magnet" gives
        // the collectable magnet mods, and an unknown name gives null.
        switch (effectName) {
            case "speedBoost":
                return speedBoostMods;
            case "magnet":
                return collectableMagnetEffectMods;
            case "midasNut":
                return replacementNutEffectMods;
            case "slowEffect":
                return slowTimeEffectMods;
            case "crashHelmet":
                return crashHelmetEffectMods;
        }
        return null;
    }

    public bool IsUsedGuid(string guid) {
        // Checks every list in turn and stops at the first match, so a guid counts as used if a
        // mod of any kind carries it.
        GamePlayEffectMod mod;
        if (GetMod(guid, unlocks, out mod)) {
            return true;
        }
        if (GetMod(guid, speedBoostMods, out mod)) {
            return true;
        }
        if (GetMod(guid, crashHelmetEffectMods, out mod)) {
            return true;
        }
        if (GetMod(guid, collectableMagnetEffectMods, out mod)) {
            return true;
        }
        if (GetMod(guid, slowTimeEffectMods, out mod)) {
            return true;
        }
        if (GetMod(guid, replacementNutEffectMods, out mod)) {
            return true;
        }
        return false;
    }
}
