/*
 * Upgrade data for the speed boost: AdditionalTime extends the hold and AdditionalSpeed raises the
 * peak multiplier.
 */
using UnityEngine;

[System.Serializable]
public class SpeedBoostEffectMod : GamePlayEffectMod {
    [SerializeField]
    private float additionalTime;
    [SerializeField]
    private float additionalSpeed;

    public float AdditionalTime { get { return additionalTime; } }
    public float AdditionalSpeed { get { return additionalSpeed; } }
}
