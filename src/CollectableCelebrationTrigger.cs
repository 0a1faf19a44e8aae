/*
 * When collected and a player is present, plays the player's reaction using the configured trigger
 * names, then plays the celebration sound.
 */
using UnityEngine;

[RequireComponent(typeof(Collectable))]
public class CollectableCelebrationTrigger : CollectableMessage {

	[SerializeField]
	private string[] celebrationTriggers;
    [SerializeField]
    private PlayRandomSFX celebrationSfx;

	public override void Collect(PlayerEntity playerEntity) {
		if (null != playerEntity) {
			playerEntity.PlayReaction(celebrationTriggers);
            celebrationSfx.Play();
		}
	}
}
