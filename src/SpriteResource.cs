/*
 * Asset wrapping one sprite so it can be loaded as a SpriteResource by path.
 */
using UnityEngine;

[CreateAssetMenu(fileName="spriteResource")]
public class SpriteResource : ScriptableObject
{
    [SerializeField]
    private Sprite sprite = null;

    public Sprite Sprite { get { return sprite; } }
}
