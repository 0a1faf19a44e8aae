// Stand-in for UnityEngine.Resources: assets the host registered, then files in the Resources folder beside the build, then blank art placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        // Assets made from files or as placeholders, per path, so repeated loads give the same instance.
        static readonly Dictionary<string, List<Object>> loaded = new Dictionary<string, List<Object>>();

        internal static void Register(string path, Object asset)
        {
            registered[path] = asset;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (registered.TryGetValue(path, out asset) && asset != null)
            {
                if (systemTypeInstance.IsInstanceOfType(asset))
                {
                    return asset;
                }
                GameObject prefab = asset as GameObject;
                if (prefab != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    return prefab.GetComponent(systemTypeInstance);
                }
            }

            List<Object> list;
            if (!loaded.TryGetValue(path, out list))
            {
                loaded[path] = list = new List<Object>();
            }
            list.RemoveAll(o => o == null);
            asset = list.Find(o => systemTypeInstance.IsInstanceOfType(o));
            if (asset == null)
            {
                asset = Create(path, systemTypeInstance);
                if (asset != null)
                {
                    asset.name = Path.GetFileName(path);
                    list.Add(asset);
                    // Filled after it is cached, so assets that refer to each other load once.
                    if (asset is ScriptableObject)
                    {
                        JsonUtility.FromJsonOverwrite(File.ReadAllText(FilePath(path) + ".json"), asset);
                    }
                }
            }
            return asset;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (List<Object> list in loaded.Values)
            {
                list.Remove(assetToUnload);
            }
        }

        static string FilePath(string path)
        {
            return Path.Combine(AppContext.BaseDirectory, "Resources", path);
        }

        // A ScriptableObject from path.json, a TextAsset from path.txt/.csv/.json, or a blank asset of an art type.
        // Prefabs (GameObjects and their components) come only from the host.
        static Object Create(string path, Type type)
        {
            string file = FilePath(path);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (type.IsAbstract || !File.Exists(file + ".json"))
                {
                    return null;
                }
                return ScriptableObject.CreateInstance(type);
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in new[] { ".txt", ".csv", ".json" })
                {
                    if (File.Exists(file + extension))
                    {
                        return new TextAsset(File.ReadAllText(file + extension));
                    }
                }
                return null;
            }
            if (type.IsAbstract || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)
                || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                // Unity returns null when no asset exists at the path. This stub instead makes a
                // new blank instance of any concrete art type that has a parameterless
                // constructor. That instance is named after the path and cached, so later loads of
                // that path and type return it.
                return null;
            }
            return (Object)Activator.CreateInstance(type, true);
        }
    }
}
