/*
 * Serializable record for one purchasable effect upgrade: guid identifies it in the player's
 * unlocks, effectName links it to a GamePlayEffect, and the other fields describe its shop entry,
 * cost, default unlock and prerequisite. Subclasses add the per-effect values.
 */
using UnityEngine;

[System.Serializable]
public abstract class GamePlayEffectMod {
    [SerializeField]
    protected string title;
    [SerializeField]
    protected string guid;
    [SerializeField]
    protected string effectName;
    [SerializeField]
    protected string description;
    [SerializeField]
    protected int costs;
    [SerializeField]
    protected bool unlockedByDefault;
    [SerializeField]
    protected string requiredUnlock;
    [SerializeField]
    protected string spritePath;

    public string Guid { get { return guid; } }
    public string EffectName { get { return effectName; } }
    public string Title { get { return title; } }
    public string Description { get { return description; } }
    public int Costs { get { return costs; } }
    public bool UnlockedByDefault { get { return unlockedByDefault; } }
    public string RequiredUnlock { get { return requiredUnlock; } }
    public string SpritePath { get { return spritePath; } }
}
