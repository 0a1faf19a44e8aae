/*
 * String keys naming gameplay effects, kept as constants so every use spells the key the same way.
 */
using UnityEngine;

public static class EffectNames
{
    public const string JetpackEffect = "speedBoost";
    /// <summary>
    /// The jetpack and crash-helmet effects each have a second key ending in -Start.
    /// </summary>
    public const string JetpackEffectStart = "speedBoost-Start";
    public const string MagnetEffect = "magnet";
    public const string MidasNutEffect = "midasNut";
    public const string SlowEffect = "slowEffect";
    public const string CrashHelmet = "crashHelmet";
    public const string CrashHelmetStart = "crashHelmet-Start";
    public const string SpiderWebEffect = "spiderweb";
    public const string BeehivePoison = "beehivePoison";
}
