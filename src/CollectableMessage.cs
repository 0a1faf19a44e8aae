/*
 * Base class for components that react when their Collectable is collected.
 */
using UnityEngine;

[RequireComponent(typeof(Collectable))]
public abstract class CollectableMessage : MonoBehaviour {
	public abstract void Collect(PlayerEntity playerEntity);
}
