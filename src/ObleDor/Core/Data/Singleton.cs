/*
 * Base of the game's one-per-scene components. Instance finds the live object and runs its Init
 * once, even when it is asked for before that object has woken. GameObjectPool, SpriteLoader and
 * PurchaseController are created on first use; the others give null when none exists.
 */
using UnityEngine;

namespace ObleDor.Core.Data
{
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        private static T instance;
        private bool initialised;

        public static T Instance
        {
            get
            {
                if (null == instance)
                {
                    T found = FindObjectOfType<T>();

                    // These are read with no null check.
                    if (null == found && (typeof(T) == typeof(GameObjectPool) || typeof(T) == typeof(SpriteLoader)
                        || typeof(T) == typeof(PurchaseController)))
                    {
                        found = new GameObject(typeof(T).Name).AddComponent<T>();
                    }

                    if (null != found)
                    {
                        found.Setup();
                    }
                }

                return instance;
            }
        }

        public static bool IsActive
        {
            get { return null != Instance; }
        }

        protected void Awake()
        {
            Setup();
        }

        private void Setup()
        {
            instance = (T)this;

            if (!initialised)
            {
                initialised = true;
                Init();
            }
        }

        protected virtual void Init()
        {
        }

        protected void OnDestroy()
        {
            if (this == instance)
            {
                instance = null;
            }
        }
    }
}
