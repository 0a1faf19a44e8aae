/*
 * Keeps a free list of inactive instances for each prefab so that objects can be reused instead of
 * destroyed and rebuilt. Load pops a free instance or instantiates a new one, tags it through
 * PoolSignature with its source prefab, and activates it. Unload reads that tag to put the object
 * back on the right list, reparents it under the pool and deactivates it. Preload fills a list
 * ahead of time so that later Loads avoid instantiating.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObleDor.Core.Data
{
	public class GameObjectPool : Singleton<GameObjectPool>
	{
		/// <summary>
		/// Keys are prefabs; the lists hold only instances that are currently free, not the ones in
		/// use.
		/// </summary>
		private Dictionary<GameObject, BetterList<GameObject>> instantiated = new Dictionary<GameObject, BetterList<GameObject>>();

		public Dictionary<GameObject, BetterList<GameObject>> Instantiated
		{
			get => instantiated;
		}

		public T Load<T>(GameObject prefab) where T : MonoBehaviour
		{
			if (null == prefab)
			{
				return null;
			}
			
			GameObject instance = Load(prefab);

			return instance.GetComponent<T>();
		}

		public T Load<T>(T prefab) where T : MonoBehaviour
		{
			if (null == prefab)
			{
				return null;
			}

			return Load<T>(prefab.gameObject);
		}

		public GameObject Load(GameObject prefab)
		{
			if (null == prefab)
			{
				return null;
			}

			GameObject instance = GetInstance(prefab);
			instance.SetActive(true);

			return instance;
		}

		public void Unload<T>(T obj) where T : MonoBehaviour
		{
			if (null == obj)
			{
				return;
			}

			Unload(obj.gameObject);
		}

		public void Unload(GameObject go)
		{
			PoolSignature signature = PoolSignature.Get(go);

			if (null == signature)
			{
				return;
			}

			BetterList<GameObject> list = null;

			// An object whose prefab never got a list here is left untouched and stays active.
			if (instantiated.TryGetValue(signature.prefab, out list))
			{
				list.Add(go);
				go.transform.SetParent(transform, false);
				go.SetActive(false);
			}
		}

		private GameObject GetInstance(GameObject prefab)
		{
			GameObject instance = null;
			BetterList<GameObject> list = null;

			if (!instantiated.TryGetValue(prefab, out list))
			{
				list = new BetterList<GameObject>();
				instantiated.Add(prefab, list);
			}

			// A popped instance is still inactive and parented to the pool; Load activates it and
			// callers move it.
			if (list.size > 0)
			{
				instance = list.Pop();
				return instance;
			}

			instance = Instantiate(prefab);
			instance.transform.SetParent(transform, false);

			// The tag is what lets Unload find this list again later.
			PoolSignature.Get(instance).prefab = prefab;

			return instance;
		}

		public void Preload<T>(T prefab, int count) where T : MonoBehaviour
		{
			if (null == prefab)
			{
				return;
			}

			Preload(prefab.gameObject, count);
		}

		public void Preload(GameObject prefab, int count)
		{
			if (null == prefab)
			{
				return;
			}

			GameObject instance = null;
			BetterList<GameObject> list = null;

			if (!instantiated.TryGetValue(prefab, out list))
			{
				list = new BetterList<GameObject>();
				instantiated.Add(prefab, list);
			}

			// The count is the target number of free instances, not how many to add: with 2
			// already free and a count of 5, three are created.
			for (int i = list.size; i < count; ++i)
			{
				instance = Instantiate(prefab);
				instance.transform.SetParent(transform, false);
				instance.SetActive(false);

				PoolSignature.Get(instance).prefab = prefab;

				list.Add(instance);
			}
		}
	}
}
