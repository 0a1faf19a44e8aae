/*
 * Serializable data for one playable character: its name and id, prefab path, default and
 * unlocked-from-start flags, purchase type and cost, and its skins. GetCharacterSkin finds one of
 * those skins by id.
 */
using UnityEngine;

[System.Serializable]
public class CharacterInfo
{
    [SerializeField]
    private string characterName;
    public string CharacterName { get { return characterName; } }

    [SerializeField]
    private string characterId;
    public string CharacterId { get { return characterId; } }

    [SerializeField]
    private string prefabPath;
    public string PrefabPath { get { return prefabPath; } }

    [SerializeField]
    private bool defaultCharacter;
    public bool DefaultCharacter { get { return defaultCharacter; } }

    [SerializeField, Header("Purchasing")]
    private PurchaseType purchaseType;
    public PurchaseType PurchaseType { get { return purchaseType; } }

    [SerializeField]
    private int cost;
    public int Cost { get { return cost; } }

    [SerializeField]
    private bool unlockedByDefault;
    public bool UnlockedByDefault { get { return unlockedByDefault; } }

    [SerializeField, Header("Other")]
    private CharacterSkin[] skins;
    public CharacterSkin[] Skins { get { return skins; } }

    /// <summary>
    /// Linear search by exact, case-sensitive SkinId where the first match wins. With no match it
    /// returns false and sets skin to null.
    /// </summary>
    public bool GetCharacterSkin(string id, out CharacterSkin skin)
    {
        for (int i = 0; i < this.skins.Length; i++)
        {
            var _skin = this.skins[i];
            if (_skin.SkinId.Equals(id))
            {
                skin = _skin;
                return true;
            }
        }

        skin = null;
        return false;
    }
}
