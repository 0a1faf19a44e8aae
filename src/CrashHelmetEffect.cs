/*
 * Zero-length helmet effect that, on start, gives the player one extra health point, capped at
 * maxHealth. Mods raise that cap.
 */
using UnityEngine;

public class CrashHelmetEffect : GamePlayEffect
{
    [SerializeField] private int maxHealth = 4;
    
    public override GamePlayEffectType EffectType => GamePlayEffectType.CrashHelmet;

    public override float Length => 0;

    protected override void OnStartEffect()
    {
        base.OnStartEffect();

        // With the cap at 4, health 2 becomes 3 and health 4 stays 4.
        playerEntity.CurrentHealth = Mathf.Min(playerEntity.CurrentHealth + 1, maxHealth);
    }


    protected override void OnApplyEffectMod(GamePlayEffectMod mod)
    {
        if (mod is CrashHelmetEffectMod)
        {
            CrashHelmetEffectMod crashHelmetMod = (mod as CrashHelmetEffectMod);

            maxHealth += crashHelmetMod.AdditionalMaxHealth;
        }
    }
}
