// Stand-in for UnityEngine.SceneManagement: scenes are built by builders that the host adds, loaded on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene : IEquatable<Scene>
    {
        internal int handle;

        public bool isLoaded
        {
            get { return SceneManager.Loaded.Contains(handle); }
        }

        public bool IsValid()
        {
            return handle != 0;
        }

        public GameObject[] GetRootGameObjects()
        {
            int own = handle;
            return GameObject.Live.Where(go => go.transform.parent == null && go.OwnScene.handle == own).ToArray();
        }

        public bool Equals(Scene other)
        {
            return handle == other.handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene scene && Equals(scene);
        }

        public override int GetHashCode()
        {
            return handle;
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.handle == b.handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.handle != b.handle;
        }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static readonly Dictionary<int, string> Names = new Dictionary<int, string>();
        internal static readonly List<int> Loaded = new List<int>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        static int nextHandle = 1;
        static Scene active;
        static Scene building;
        internal static Scene DontDestroyScene;

        public static event Action<Scene, Scene> activeSceneChanged;

        // objects made outside any scene build go to the active scene, as in Unity
        internal static Scene SceneForNewObjects
        {
            get
            {
                if (building.IsValid())
                {
                    return building;
                }
                if (!active.IsValid())
                {
                    active = NewScene("Untitled");
                }
                return active;
            }
        }

        static Scene NewScene(string name)
        {
            Scene scene = new Scene { handle = nextHandle++ };
            Names[scene.handle] = name;
            Loaded.Add(scene.handle);
            return scene;
        }

        internal static void Reset()
        {
            pending.Clear();
            Names.Clear();
            Loaded.Clear();
            active = default(Scene);
            building = default(Scene);
            DontDestroyScene = NewScene("DontDestroyOnLoad");
            activeSceneChanged = null;
        }

        static SceneManager()
        {
            DontDestroyScene = NewScene("DontDestroyOnLoad");
        }

        public static Scene GetActiveScene()
        {
            return SceneForNewObjects;
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            Scene old = active;
            active = scene;
            if (old != scene)
            {
                activeSceneChanged?.Invoke(old, scene);
            }
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (int handle in Loaded)
            {
                if (Names[handle] == name)
                {
                    return new Scene { handle = handle };
                }
            }
            return default(Scene);
        }

        /// <summary>
        /// An unknown scene name still gets an operation here. The name is checked only in the next
        /// frame's LoadPending, which logs an error and never completes that operation, whereas
        /// Unity logs an error and returns null at once.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation operation = new AsyncOperation();
            pending.Add((sceneName, mode, operation));
            return operation;
        }

        /// <summary>
        /// Destroys the scene's roots and drops the scene at once, and the operation it returns is
        /// already done, whereas Unity's unload finishes over later frames.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            foreach (GameObject go in scene.GetRootGameObjects())
            {
                go.DestroyNow();
            }
            Loaded.Remove(scene.handle);
            if (active == scene)
            {
                active = new Scene { handle = Loaded.FirstOrDefault(h => h != DontDestroyScene.handle) };
            }
            return new AsyncOperation { isDone = true };
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            return UnloadSceneAsync(GetSceneByName(sceneName));
        }

        // builds the scenes asked for since the last frame
        internal static void LoadPending()
        {
            var loads = pending.ToArray();
            pending.Clear();
            foreach (var load in loads)
            {
                if (!Builders.TryGetValue(load.name, out Action builder))
                {
                    Debug.LogError("Scene '" + load.name + "' couldn't be loaded: the host added no builder for it");
                    continue;
                }
                if (load.mode == LoadSceneMode.Single)
                {
                    foreach (int handle in Loaded.Where(h => h != DontDestroyScene.handle).ToArray())
                    {
                        UnloadSceneAsync(new Scene { handle = handle });
                    }
                }
                Scene scene = NewScene(load.name);
                building = scene;
                List<Component> created = Lifecycle.Deferred = new List<Component>();
                try
                {
                    builder();
                }
                finally
                {
                    Lifecycle.Deferred = null;
                    building = default(Scene);
                }
                if (load.mode == LoadSceneMode.Single || !active.IsValid())
                {
                    SetActiveScene(scene);
                }
                Lifecycle.WakeAll(created);
                load.operation.Complete();
            }
        }
    }
}
