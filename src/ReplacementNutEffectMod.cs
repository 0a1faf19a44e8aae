/*
 * Upgrade that adds AdditionalTime seconds to the replacement nut effect.
 */
using UnityEngine;

[System.Serializable]
public class ReplacementNutEffectMod : GamePlayEffectMod {
    [SerializeField]
    private float additionalTime;

    public float AdditionalTime { get { return additionalTime; } }
}
