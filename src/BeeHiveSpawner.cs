/*
 * When this object is spawned, it rolls spawnChance once and may place one pooled bee hive around
 * itself; on despawn it returns the hive to the pool. The beeHive field holds at most one hive,
 * because Spawn and the context-menu spawn both do nothing while a hive is held.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class BeeHiveSpawner : MonoBehaviour {

	[Range(0f, 1f)]
	[SerializeField]
	private float spawnChance = 0.01f;
	[SerializeField]
	private float y;
	[SerializeField]
	private BeeHiveObstacle prefab;
	[SerializeField]
	private float innerSpawnRadius = 1f;
	[SerializeField]
	private float outerSpawnRadius = 2f;

	private BeeHiveObstacle beeHive;

	private void OnSpawned() {
		if (Random.value < spawnChance) {
			Spawn();
		}
	}

	private void OnDespawned() {
		Despawn();
	}

	private void Spawn() {
		if (null == beeHive) {
			beeHive = Singleton<GameObjectPool>.Instance.Load<BeeHiveObstacle>(prefab);
			SetupBeehive();
		}
	}

	private void SetupBeehive() {
		Transform beeHiveTransform = beeHive.transform;
		// The hive is parented with world position not kept, so the localPosition set below is
		// relative to this spawner.
		beeHiveTransform.SetParent(transform, false);
		// Picks a random direction on the XZ plane at a distance between the inner and outer
		// radius. The circle's y becomes z and y becomes the fixed height, so direction (0.6, 0.8)
		// at radius 1.5 gives local (0.9, y, 1.2).
		Vector3 p = Random.insideUnitCircle.normalized * Random.Range(innerSpawnRadius, outerSpawnRadius);
		p.z = p.y;
		p.y = y;
		beeHiveTransform.localPosition = p;
	}

	public void Despawn() {
		if (null != beeHive) {
			Singleton<GameObjectPool>.Instance.Unload(beeHive);
			beeHive = null;
		}
	}

	[ContextMenu("Spawn")]
	void ContextSpawn() {
		if (null == beeHive) {
			beeHive = Object.Instantiate(prefab);
			SetupBeehive();
		}
	}

	[ContextMenu("Despawn")]
	void ContextDespawn() {
		if (null != beeHive) {
			DestroyImmediate(beeHive.gameObject);
			beeHive = null;
		}
	}
}
