/*
 * Upgrade that adds AdditionalTime seconds to the slow time hold.
 */
using UnityEngine;

[System.Serializable]
public class SlowTimeEffectMod : GamePlayEffectMod {
    [SerializeField]
    private float additionalTime;

    public float AdditionalTime { get { return additionalTime; } }
}
