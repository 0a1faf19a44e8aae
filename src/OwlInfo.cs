/*
 * Holds the spawn settings for one owl slot and tracks the live owl, taking it from and returning
 * it to the object pool.
 */
using ObleDor.Core.Data;

using UnityEngine;

public class OwlInfo
{
	public OwlEntity entity;
	public int attacks;
	public float delay;
	public OwlEntity prefab;
	public float spawnTime = -1f;


	public OwlInfo() { }

	public OwlInfo(int attacks, float delay, OwlEntity prefab)
	{
		entity = null;
		this.attacks = attacks;
		this.delay = delay;
		this.prefab = prefab;
	}

	public bool CanSpawn()
	{
		if (null != entity)
		{
			return false;
		}

		// The default spawnTime of -1 keeps the slot disabled until a positive time is set.
		return spawnTime > 0f && Time.time >= spawnTime;
	}

	public void SpawnOwl()
	{
		// Returning any previous owl first means each info has at most one owl.
		Despawn();

		entity = Singleton<GameObjectPool>.Instance.Load<OwlEntity>(prefab);
		entity.Init(this);
	}

	public void Despawn()
	{
		if (null != entity)
		{
			Singleton<GameObjectPool>.Instance.Unload<OwlEntity>(entity);
			entity = null;
		}
	}
}
