using System.Collections.Generic;
using UnityEngine;
using ObleDor.Core.Data;

namespace ObleDor.Core.UI
{
    /// <summary>
    /// Simple class to handle pulling prefabs from the object pool to a target parent.
    /// </summary>
    public class ContentPopulator : MonoBehaviour
    {
        /// <summary>
        /// The parent object where the prefab instances will be placed.
        /// </summary>
        public Transform parentTransform;
        /// <summary>
        /// The prefab being pulled from the pool.
        /// </summary>
        public GameObject prefab;

        // Active populated items
        private List<GameObject> populatedItems = new List<GameObject>();

        /// <summary>
        /// The number of active populated items.
        /// </summary>
        public int ActiveCount { get { return populatedItems.Count; } }
        /// <summary>
        /// The list of all of the populated items.
        /// </summary>
        public List<GameObject> Items { get { return populatedItems; } }
        /// <summary>
        /// An indexer for the list of all of the populated items.
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public GameObject this[int idx]
        {
            get
            {
                if (populatedItems != null && populatedItems.Count > idx)
                {
                    return populatedItems[idx];
                }
                return null;
            }
        }

        /// <summary>
        /// Pulls an instance of the prefab from the pool and returns it.
        /// </summary>
        /// <returns>The prefab instance.</returns>
        public GameObject Get()
        {
            GameObject result = GameObjectPool.Instance.Load(prefab);
            if (null != result)
            {
                result.SetActive(true);
                result.transform.SetParent(parentTransform, false);
                populatedItems.Add(result);
            }
            return result;
        }
        /// <summary>
        /// Pulls an instance of the prefab from the pool and returns the script component from it.
        /// </summary>
        /// <typeparam name="T">The script type.</typeparam>
        /// <returns>The script cast from the prefab instance.</returns>
        public T Get<T>() where T : MonoBehaviour
        {
            return Get().GetComponent<T>();
        }
        
        /// <summary>
        /// Returns all instances to the pool.
        /// </summary>
        public void Clear()
        {
            foreach (GameObject item in populatedItems)
            {
                GameObjectPool.Instance.Unload(item);
            }
            populatedItems.Clear();
        }
    }
}
