/*
 * Serialized mod data that adds seconds to a magnet effect and can let it pull gold nuts.
 */
using System;
using UnityEngine;

[Serializable]
public class CollectableMagnetEffectMod : GamePlayEffectMod
{
    [SerializeField] private float additionalTime;
    [SerializeField] private bool allowGoldNuts;

    public float AdditionalTime => additionalTime;

    public bool AllowGoldNuts => allowGoldNuts;
}
