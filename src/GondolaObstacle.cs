/*
 * When spawned into a section, attaches one pooled collectable to the gondola at a local offset,
 * copying the section's falling rule and registering the collectable with that section.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class GondolaObstacle : VehicleObstacle {

	[SerializeField]
	private Collectable spawnCollectable;
	[SerializeField]
	private Vector3 offset = Vector3.zero;

	public void Spawned(Generator.BaseSection section) {
        if (null != spawnCollectable) {
            Collectable collectable = Singleton<GameObjectPool>.Instance.Load<Collectable>(spawnCollectable);
            collectable.FallingAllowed = section.AllowFallingCollectables;
            section.AddCollectable(collectable, false);
			// The collectable is parented with world position not kept, so the offset is local to
			// the gondola.
			collectable.CachedTransform.SetParent(transform, false);
			collectable.CachedTransform.localPosition = offset;
            collectable.Spawned();
        }
    }
}
