/*
 * Magnet power-up that exposes pull distance, squared distance, speed and a gold-nut flag for
 * other code to read, and ends itself after effectTime seconds. Mods can lengthen the time and
 * turn on gold nuts.
 */
using UnityEngine;

public class CollectableMagnetEffect : GamePlayEffect
{
    [SerializeField] private bool includeGoldNuts;
    [SerializeField] private float effectTime = 10f;
    [SerializeField] private float magnetDistance = 300f;
    [SerializeField] private float magnetSpeed = 100f;

    public override GamePlayEffectType EffectType => GamePlayEffectType.CollectableMagnet;

    public float MagnetDistance => magnetDistance;

    /// <summary>
    /// Squared so callers can compare it against a squared distance; the default 300 gives 90000.
    /// </summary>
    public float MagnetDistanceSq => magnetDistance * magnetDistance;

    public float MagnetSpeed => magnetSpeed;

    public override float Length => effectTime;

    public bool IncludeGoldNuts => includeGoldNuts;

    protected override void OnStartEffect()
    {
        // EndEffect is scheduled by name with the time read now, so a mod that raises effectTime
        // after this runs does not move the end.
        Invoke("EndEffect", effectTime);
    }

    protected override void OnApplyEffectMod(GamePlayEffectMod mod)
    {
        if (mod is CollectableMagnetEffectMod)
        {
            CollectableMagnetEffectMod magnetMod = (mod as CollectableMagnetEffectMod);

            effectTime += magnetMod.AdditionalTime;

            if (magnetMod.AllowGoldNuts)
                includeGoldNuts = true;
        }
    }
}
