/*
 * Singleton holding the effect components, looked up by their EffectName. Ready initialises every
 * effect, then applies each mod from the global mod list whose guid the player has unlocked, so
 * effect values reflect purchased upgrades. Stop halts every effect's sound and coroutines.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePlayEffectLibrary : ObleDor.Core.Data.Singleton<GamePlayEffectLibrary> {
    [SerializeField]
    private List<GamePlayEffect> effects;

    public bool GetEffect(string name, out GamePlayEffect retEffect) {
        // Returns the first effect whose name matches exactly; with no match it returns false and
        // sets the effect to null.
        retEffect = effects.Find(e => e.EffectName.Equals(name));
        return null != retEffect;
    }

    public void Ready() {
        effects.ForEach(e => e.Init());

        // Apply mods
        PlayerData playerData = GameManager.Instance.PlayerData;
        GamePlayEffectModList modList = GamePlayEffectModList.Instance;

        // Unlock mods are applied first; within each list mods run in array order, and additive
        // mods stack.
        ApplyMods(playerData, modList.Unlocks);
        ApplyMods(playerData, modList.SpeedBoostMods);
        ApplyMods(playerData, modList.CrashHelmetEffectMods);
        ApplyMods(playerData, modList.CollectableMagnetEffectMods);
        ApplyMods(playerData, modList.SlowTimeEffectMods);
        ApplyMods(playerData, modList.ReplacementNutEffectMods);
    }

    /// <summary>
    /// Applys the global mods to the effect in the library.
    /// </summary>
    private void ApplyMods(PlayerData playerData, GamePlayEffectMod[] list) {
        if (list != null) {
            GamePlayEffectMod mod = null;
            GamePlayEffect effect = null;

            for (int i = 0; i < list.Length; ++i) {
                mod = list[i];
                // Mods the player has not unlocked, or that name an effect not in the library, are
                // skipped.
                if (playerData.HasUnlock(mod.Guid)) {
                    if (GetEffect(mod.EffectName, out effect)) {
                        effect.ApplyEffectMod(mod);
                    }
                }
            }
        }
    }

    public void Stop() {
        effects.ForEach(e => e.Stop());
    }
}
