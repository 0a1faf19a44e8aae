/*
 * Puts the current character in the scene, at this object's place, and dresses it in the current
 * skin.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    private PlayerEntity playerEntity;
    private CharacterCustomizer characterCustomizer;

    public PlayerEntity PlayerEntity { get { return playerEntity; } }
    public Animator PlayerAnimator { get { return playerEntity.TargetAnimator; } }
    public CharacterCustomizer CharacterCustomizer { get { return characterCustomizer; } }

    public void Spawn()
    {
        if (null != playerEntity)
        {
            Destroy(playerEntity.gameObject);
        }

        if (AssetManager.Instantiate(GameManager.Instance.CurrentCharacter.PrefabPath, out playerEntity))
        {
            playerEntity.transform.SetParent(transform, false);
            characterCustomizer = playerEntity.GetComponentInChildren<CharacterCustomizer>(true);
            Refresh();
        }
    }

    /// <summary>
    /// Dresses the character again, e.g. after a skin change in the store.
    /// </summary>
    public void Refresh()
    {
        characterCustomizer.SetSkin(GameManager.Instance.CurrentCharacterSkin);
    }
}
