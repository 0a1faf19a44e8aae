/*
 * On section load, spawns a pooled tornado at a random point inside a box of size area, with
 * probability spawnChance, and releases it on unload.
 */
using UnityEngine;
using ObleDor.Core.Data;
using Generator;

namespace Generator
{
public class TornadoSpawner : SectionComponent
{
	[SerializeField]
	private Vector3 area;

	[SerializeField]
	private TornadoEntity prefab;

	private TornadoEntity tornado;

	[SerializeField, Range(0f, 1f)]
	private float spawnChance = 0.01f;

	protected override void OnLoad()
	{
		// The default chance of 0.01 spawns on roughly one load in a hundred; a chance of 0 never
		// spawns.
		if(Random.value < spawnChance)
		{
			Spawn();
		}
	}

	protected override void OnUnload()
	{
		Despawn();
	}

	/// <summary>
	/// If a tornado already exists, nothing is spawned, so there is at most one per spawner.
	/// </summary>
	void Spawn()
	{
		if(null == tornado)
		{
			tornado = Singleton<GameObjectPool>.Instance.Load(prefab);
			SetupTornado();
		}
	}

	/// <summary>
	/// Parenting with worldPositionStays false; the position is drawn uniformly within ±half of
	/// area on each axis around zero.
	/// </summary>
	void SetupTornado()
	{
		tornado.transform.SetParent(transform, false);
		Vector3 half = area*0.5f;
		Vector3 pos = new Vector3(Random.Range(-half.x, half.x), Random.Range(-half.y, half.y), Random.Range(-half.z, half.z));
		tornado.Init(pos);
	}

	/// <summary>
	/// This is safe to call when no tornado exists, which is why OnUnload can call it
	/// unconditionally.
	/// </summary>
	public void Despawn()
	{
		if(null != tornado)
		{
			Singleton<GameObjectPool>.Instance.Unload(tornado);
			tornado = null;
		}
	}

	/// <summary>
	/// These editor helpers bypass the pool.
	/// </summary>
	[ContextMenu("Spawn")]
	private void ContextSpawn()
	{
		if(null == tornado)
		{
			tornado = GameObject.Instantiate<TornadoEntity>(prefab);
			SetupTornado();
		}
	}

	[ContextMenu("Despawn")]
	private void ContextDespawn()
	{
		if(null != tornado)
		{
			GameObject.DestroyImmediate(tornado.gameObject, false);
			tornado = null;
		}
	}

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(transform.position, area);
	}
}
}
