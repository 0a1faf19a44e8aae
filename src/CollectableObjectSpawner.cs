/*
 * On collection, loads one instance of the prefab from the pool without moving or parenting it.
 */
using UnityEngine;
using ObleDor.Core.Data;

[RequireComponent(typeof(Collectable))]
public class CollectableObjectSpawner : CollectableMessage {

	[SerializeField]
	private GameObject prefab;

	public override void Collect(PlayerEntity playerEntity) {
		if (null != prefab) {
			Singleton<GameObjectPool>.Instance.Load(prefab);
		}
	}
}
