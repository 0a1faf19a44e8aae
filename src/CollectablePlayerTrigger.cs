/*
 * On collection, fires the configured trigger on the player's animator, but only when both the
 * player and the animator exist.
 */
using UnityEngine;

[RequireComponent(typeof(Collectable))]
public class CollectablePlayerTrigger : CollectableMessage {

	[SerializeField]
	private string trigger = "CollectAcorn";

	public override void Collect(PlayerEntity playerEntity) {
		if (null != playerEntity && null != playerEntity.TargetAnimator) {
			playerEntity.TargetAnimator.SetTrigger(trigger);
		}
	}
}
