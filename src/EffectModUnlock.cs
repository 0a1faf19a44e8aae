/*
 * Marker mod with no data of its own; applying it sets an effect's unlocked flag.
 */
using UnityEngine;

[System.Serializable]
public class EffectModUnlock : GamePlayEffectMod {

}
