/*
 * Borrows one collectable from the pool when its section loads and registers it with the section,
 * so the section's Unload returns it.
 */
using UnityEngine;
using ObleDor.Core.Data;
using Generator;

namespace Generator
{
public class CollectableSpawnerSectionComponent : SectionComponent
{
	[SerializeField]
	private Collectable prefab;

	private Collectable collectable;

	[SerializeField]
	private Vector3 offset = Vector3.zero;

	protected override void OnLoad()
	{
		collectable = Singleton<GameObjectPool>.Instance.Load(prefab);
		collectable.FallingAllowed = Section.AllowFallingCollectables;
		Section.AddCollectable(collectable);
		// This is set after AddCollectable reparents the collectable, so the offset is relative to
		// the section.
		collectable.CachedTransform.localPosition = offset;
		collectable.Spawned();
	}
}
}
