/*
 * Serialized mod data holding how much a helmet raises its health cap.
 */
using UnityEngine;

[System.Serializable]
public class CrashHelmetEffectMod : GamePlayEffectMod
{
    [SerializeField] private int additionalMaxHealth = 1;
    
    public int AdditionalMaxHealth => additionalMaxHealth;
}
