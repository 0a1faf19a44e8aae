using UnityEngine;
using ObleDor.Core.Data;
using System.Collections.Generic;

public class SpriteLoader : Singleton<SpriteLoader>
{
    #region Classes

    /// <summary>
    /// This class holds data related to a loaded SpriteResource asset.
    /// </summary>
    public class SpriteInfo
    {
        public SpriteResource spriteResource = null;
        public int refCount = 0;

        public SpriteInfo(SpriteResource spriteResource)
        {
            this.spriteResource = spriteResource;
        }
    }
    #endregion

    #region Variables

    private Dictionary<string, SpriteInfo> spriteInfos = new Dictionary<string, SpriteInfo>();
    #endregion

    #region Accessors

    public int SpritesLoaded { get { return spriteInfos.Count; } }
    public Dictionary<string, SpriteInfo> SpriteInfos { get { return spriteInfos; } }
    #endregion

    /// <summary>
    /// Loads the path as a SpriteResource and stores the reference and returns the sprite from the resource if found.
    /// </summary>
    bool _Load(string path, out Sprite retSprite)
    {
        SpriteInfo resourceInfo = null;

        if (!spriteInfos.TryGetValue(path, out resourceInfo))
        {
            SpriteResource resource = null;

            try
            {
                resource = Resources.Load<SpriteResource>(path);
            }

            catch (System.Exception e)
            {
                Debug.Log("Failed to load sprite at path: " + path);
                Debug.Log("Message: " + e.Message);
                retSprite = null;

                return false;
            }
            
            if(null == resource)
            {
                Debug.Log("Failed to load sprite: " + path);
                retSprite = null;

                return false;
            }

            resourceInfo = new SpriteInfo(resource);
            spriteInfos.Add(path, resourceInfo);
        }

        resourceInfo.refCount++;
        retSprite = resourceInfo.spriteResource.Sprite;

        return true;
    }

    /// <summary>
    /// Unloads the given sprite from it's registered resource.  Useful when loading the same sprite resource with different sprite assets (textureA with spriteA, TextureA with spriteB)
    /// </summary>
    void _Unload(Sprite sprite)
    {
        if (null != sprite)
        {
            Dictionary<string, SpriteInfo>.ValueCollection infos = spriteInfos.Values;

            foreach (SpriteInfo info in infos)
            {
                if (info.spriteResource.Sprite == sprite)
                {
                    info.refCount--;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Unloads any resources that have 0 references and removes them from the internal store.  Call this after a level transition (hopefully, serialized scene loading will keep some sprites alive that are used in multiple scenes)
    /// </summary>
    void _CleanUp()
    {
        List<string> removeQueue = new List<string>(10);

        foreach (KeyValuePair<string, SpriteInfo> pair in spriteInfos)
        {
            SpriteInfo info = pair.Value;

            if (info.refCount <= 0)
            {
                Resources.UnloadAsset(info.spriteResource);
                info.spriteResource = null;
                removeQueue.Add(pair.Key);
            }
        }

        for (int i = 0; i < removeQueue.Count; i++)
        {
            spriteInfos.Remove(removeQueue[i]);
        }
    }


    #region Staticc

    public static bool Load(string path, out Sprite retSprite)
    {
        if (IsActive)
        {
            return Instance._Load(path, out retSprite);
        }

        retSprite = null;

        return false;
    }

    public static void Unload(Sprite sprite)
    {
        if (IsActive)
        {
            Instance._Unload(sprite);
        }
    }

    public static void CleanUp()
    {
        if (IsActive)
        {
            Instance._CleanUp();
        }
    }

    #endregion
}
