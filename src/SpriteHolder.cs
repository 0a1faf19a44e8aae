/*
 * Holds one sprite loaded through SpriteLoader by path and releases it when the path changes or
 * Unload is called, so each holder keeps at most one reference.
 */
using UnityEngine;

public class SpriteHolder
{
    #region Variables

    private string path = null;
    private Sprite sprite = null;
    #endregion

    #region Accessors

    public string Path { get { return path; } }
    public Sprite Sprite { get { return sprite; } }
    #endregion

    #region Monobehaviour Events

    void OnDestroy()
    {
        Unload();
    }
    #endregion

    /// <summary>
    /// Loads the given path.
    /// </summary>
    public void Load(string path)
    {
        // Loading the path already held does nothing, so repeated calls add no references.
        if (this.path != path)
        {
            Unload();

            // The path is recorded before loading, so after a failed load the same path is not
            // retried until a different one is loaded.
            this.path = path;

            SpriteLoader.Load(path, out sprite);
        }
    }

    /// <summary>
    /// Unloads the cached sprite.
    /// </summary>
    public void Unload()
    {
        if (null != sprite)
        {
            SpriteLoader.Unload(sprite);
        }

        path = string.Empty;
        sprite = null;
    }
}
