/*
 * Gameplay effect kinds, from speed boosts to spider webs and beehive poison.
 */
using UnityEngine;

public enum GamePlayEffectType
{
    SpeedBoost,
    Invulnerable,
    CollectableMagnet,
    SlowTime,
    ReplacementNut,
    CrashHelmet,
    SpiderWeb,
    BeehivePoison,
}
