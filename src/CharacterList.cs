/*
 * Asset listing every character and skin, used to seed and extend a player's unlocks.
 * AddNewPlayerUnlocks and UnlockCharacter write unlock ids and cosmetic purchase records into
 * PlayerData. The lookups match ids exactly and report success as a bool, with the found item in
 * an out parameter.
 */
using UnityEngine;
using ObleDor.Core.Data;

[CreateAssetMenu(fileName = "characterList", menuName = "Libary/Character List")]
public class CharacterList : Library<CharacterList>
{
    [SerializeField] private CharacterInfo[] characters;
    public CharacterInfo[] Characters { get { return characters; } }

    /// <summary>
    /// Only characters flagged UnlockedByDefault are granted, and only their skins are checked, so
    /// a default skin under a locked character is never granted here. Each unlock also records a
    /// cosmetic purchase. If several characters or skins carry the default flag, the last one in
    /// list order becomes current.
    /// </summary>
    public void AddNewPlayerUnlocks(PlayerData playerData)
    {
        for (int i = 0; i < this.characters.Length; i++)
        {
            var character = this.characters[i];
            if (character.UnlockedByDefault)
            {
                playerData.AddUnlockString(character.CharacterId);
                playerData.AddPurchase(PlayerData.PurchaseType.Cosmetic);

                if (character.DefaultCharacter)
                {
                    playerData.currentCharacter = character.CharacterId;
                }

                for (int j = 0; j < character.Skins.Length; j++)
                {
                    var skin = character.Skins[j];
                    if (skin.UnlockedByDefault)
                    {
                        playerData.AddUnlockString(skin.SkinId);
                        playerData.AddPurchase(PlayerData.PurchaseType.Cosmetic);

                        if (skin.DefaultSkin)
                        {
                            playerData.currentCharacterSkin = skin.SkinId;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// An unknown id is ignored without error.
    /// </summary>
    public void UnlockCharacter(PlayerData playerData, string characterId)
    {
        CharacterInfo info;
        if (this.GetCharacterInfo(characterId, out info))
        {
            this.UnlockCharacter(playerData, info);
        }
    }

    /// <summary>
    /// Grants the character and only the skins marked UnlockedWithCharacter. UnlockedByDefault is
    /// not checked, and the current character and skin stay unchanged.
    /// </summary>
    public void UnlockCharacter(PlayerData playerData, CharacterInfo info)
    {
        playerData.AddUnlockString(info.CharacterId);
        playerData.AddPurchase(PlayerData.PurchaseType.Cosmetic);

        for (int j = 0; j < info.Skins.Length; j++)
        {
            var skin = info.Skins[j];
            if (skin.UnlockedWithCharacter)
            {
                playerData.AddUnlockString(skin.SkinId);
                playerData.AddPurchase(PlayerData.PurchaseType.Cosmetic);
            }
        }
    }

    /// <summary>
    /// True when the string equals any character id or any skin id, so the check covers both kinds
    /// of id at once.
    /// </summary>
    public bool IsUsedGuid(string guid)
    {
        foreach (var character in this.characters)
        {
            if (guid == character.CharacterId)
            {
                return true;
            }

            foreach (var skin in character.Skins)
            {
                if (guid == skin.SkinId)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool GetCharacterInfo(string id, out CharacterInfo info)
    {
        for (int i = 0; i < this.characters.Length; i++)
        {
            var _info = this.characters[i];
            if (_info.CharacterId.Equals(id))
            {
                info = _info;
                return true;
            }
        }

        info = null;
        return false;
    }

    public bool GetCharacterSkin(string characterId, string skinId, out CharacterSkin skin)
    {
        CharacterInfo info = null;
        if (this.GetCharacterInfo(characterId, out info))
        {
            return info.GetCharacterSkin(skinId, out skin);
        }

        skin = null;
        return false;
    }

    /// <summary>
    /// info is set whenever the character exists, even if the skin is missing and false is
    /// returned.
    /// </summary>
    public bool GetCharacterInfoAndSkin(string characterId, string skinId, out CharacterInfo info, out CharacterSkin skin)
    {
        if (GetCharacterInfo(characterId, out info))
        {
            return info.GetCharacterSkin(skinId, out skin);
        }

        skin = null;
        return false;
    }
}
