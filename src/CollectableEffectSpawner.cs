/*
 * On collection, takes the prefab from the pool, parents it to this object's parent if requested,
 * and places it at this object's world position plus the offset.
 */
using UnityEngine;
using ObleDor.Core.Data;

[RequireComponent(typeof(Collectable))]
public class CollectableEffectSpawner : CollectableMessage {

	[SerializeField]
	private GameObject prefab;
	[SerializeField]
	private Vector3 positionOffset = Vector3.zero;
	[SerializeField]
	private bool parentToSection = true;

	public override void Collect(PlayerEntity playerEntity) {
		if (null != prefab) {
			GameObject effect = Singleton<GameObjectPool>.Instance.Load(prefab);
			if (parentToSection) {
				effect.transform.SetParent(transform.parent, false);
			} 
			// The position is set in world space after parenting, so the offset is a world offset
			// whether or not the effect is parented.
			effect.transform.position = transform.position + positionOffset;
		}
	}
}
