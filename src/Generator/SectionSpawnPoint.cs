/*
 * Fills a point in a section with an instance of a prefab and exposes that instance's path items
 * to the section's placement queries. A point marked static instantiates its prefab once and keeps
 * it across loads. Any other point borrows the prefab from the pool on each Spawn and returns it
 * on Despawn. The spawned object receives OnSpawned and OnDespawned messages.
 */
using UnityEngine;
using ObleDor.Core.Data;
using Generator;

namespace Generator
{
public class SectionSpawnPoint : MonoBehaviour
{
	[SerializeField]
	private GameObject prefab;
	
	private GameObject go;
	
	private PathItem[] pathItems;

	public GameObject Prefab
	{
		get { return prefab; }
		set { prefab = value; }
	}

	public PathItem[] PathItems
	{
		get { return pathItems; }
	}

	public void Spawn()
	{
		// On static points, go survives Despawn, so later Spawn calls reuse the first instance
		// instead of creating another.
		if(gameObject.isStatic)
		{
			if(null == go)
			{
				go = GameObject.Instantiate(prefab);
				if(null != go)
				{
					go.transform.SetParent(transform);
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.identity;
					go.transform.localScale = Vector3.one;
					// The children are searched including inactive ones, so hidden path items
					// still block placement.
					pathItems = go.GetComponentsInChildren<PathItem>(true);
				}
			}
		}
		else
		{
			go = Singleton<GameObjectPool>.Instance.Load(prefab);
			if(null != go)
			{
				Transform t = go.transform;
				t.SetParent(transform);
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
				pathItems = go.GetComponentsInChildren<PathItem>(true);
			}
		}
		
		go.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
	}

	public void Despawn()
	{
		go.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
		
		// Only pooled instances are released here, and their path items are cleared along with
		// them.
		if(false == gameObject.isStatic)
		{
			if(null != go)
			{
				Singleton<GameObjectPool>.Instance.Unload(go);
				go = null;
				pathItems = null;
			}
		}
	}

	/// <summary>
	/// In the editor, previews the prefab's meshes in this point's local space while nothing is
	/// spawned.
	/// </summary>
	void OnDrawGizmosSelected()
	{

		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = Color.green;
		if(null != prefab && null == go)
		{
			MeshFilter[] meshFilters = prefab.GetComponentsInChildren<MeshFilter>();
			for(int i = 0; i < meshFilters.Length; ++i)
			{
				MeshFilter mf = meshFilters[i];
				Gizmos.DrawWireMesh(mf.sharedMesh, mf.transform.localPosition, mf.transform.localRotation, mf.transform.localScale);
			}
		}
	}

	/// <summary>
	/// These editor helpers bypass the pool, using Instantiate and DestroyImmediate directly.
	/// </summary>
	[ContextMenu("Spawn")]
	private void ContextSpawn()
	{
		go = GameObject.Instantiate(prefab);
		if(null != go)
		{
			go.transform.SetParent(transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
	}

	[ContextMenu("Despawn")]
	private void ContextDespawn()
	{
		if(null != go)
		{
			GameObject.DestroyImmediate(go, false);
			go = null;
		}
	}
}
}
