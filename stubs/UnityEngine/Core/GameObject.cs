// Stand-in for UnityEngine.GameObject: components, activation, hierarchy, scene and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static readonly List<GameObject> Live = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        internal Scene OwnScene;
        bool activeSelfValue = true;
        Transform transformValue;

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            OwnScene = SceneManager.SceneForNewObjects;
            Live.Add(this);
            transformValue = (Transform)Attach(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        // a clone is built bare: the cloner adds its transform and components itself
        internal GameObject(string name, bool bare)
        {
            this.name = name;
            OwnScene = SceneManager.SceneForNewObjects;
            Live.Add(this);
        }

        public Transform transform
        {
            get { return transformValue; }
            internal set { transformValue = value; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool isStatic { get; set; }

        public Scene scene
        {
            get { return transform.root.gameObject.OwnScene; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue || IsAssetTree)
                {
                    return false;
                }
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        internal bool IsAssetTree
        {
            get { return transform.root.gameObject.isAsset; }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (activeInHierarchy != wasActive)
            {
                Lifecycle.ActivationChanged(this, !wasActive);
            }
        }

        internal void SetActiveSilently(bool value)
        {
            activeSelfValue = value;
        }

        internal void MoveToScene(Scene scene)
        {
            OwnScene = scene;
        }

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.name = name;
            Components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) && !(transform is RectTransform))
            {
                return transform.ReplaceWithRect();
            }
            Component component = Attach(componentType);
            Lifecycle.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return Components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return Components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !IsAssetTree)
            {
                return;
            }
            if (includeInactive || activeSelfValue)
            {
                found.AddRange(GetComponents<T>());
                foreach (Transform child in transform.Children.ToArray())
                {
                    child.gameObject.CollectInChildren(found, includeInactive);
                }
            }
        }

        /// <summary>
        /// This walks every ancestor whether or not it is active. Unity's overload without
        /// includeInactive skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                {
                    received |= Lifecycle.Call(behaviour, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        /// <summary>
        /// Only an exact name matches here. Unity treats a name that contains '/' as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Live.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                Lifecycle.ActivationChanged(this, false);
            }
            foreach (Transform child in transform.Children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            destroyed = true;
            foreach (Component component in Components.ToArray())
            {
                component.DestroyNow();
            }
            transform.SetParent(null, false);
            Live.Remove(this);
        }
    }
}
