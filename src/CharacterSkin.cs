/*
 * Serializable data for one skin: display name, id, icon path, default and unlock flags, purchase
 * type and cost, and the body and eye materials that CharacterCustomizer.SetSkin applies.
 * CharacterList honours UnlockedByDefault only under characters unlocked by default, and honours
 * UnlockedWithCharacter when a character is unlocked later.
 */
using UnityEngine;

[System.Serializable]
public class CharacterSkin
{
    [SerializeField]
    private string skinName;
    public string SkinName { get { return skinName; } }

    [SerializeField]
    private string skinId;
    public string SkinId { get { return skinId; } }

    [SerializeField]
    private string iconPath;
    public string IconPath { get { return iconPath; } }

    [SerializeField]
    private bool defaultSkin;
    public bool DefaultSkin { get { return defaultSkin; } }

    [Header("Purchasing")]
    [SerializeField]
    private PurchaseType purchaseType;
    public PurchaseType PurchaseType { get { return purchaseType; } }

    [SerializeField]
    private int cost;
    public int Cost { get { return cost; } }

    [SerializeField]
    private bool unlockedByDefault;
    public bool UnlockedByDefault { get { return unlockedByDefault; } }

    [SerializeField]
    private bool unlockedWithCharacter;
    public bool UnlockedWithCharacter { get { return unlockedWithCharacter; } }

    [SerializeField, Header("Materials")]
    private Material bodyMaterial;
    public Material BodyMaterial { get { return bodyMaterial; } }

    [SerializeField]
    private Material eyeMaterial;
    public Material EyeMaterial { get { return eyeMaterial; } }
}
