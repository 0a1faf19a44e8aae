/*
 * Obstacle that responds to being hit by damaging the player.
 */
using UnityEngine;

public class CollisionObstacle : Obstacle {

	protected override void OnHit(PlayerEntity playerEntity) {
		DamagePlayer();
	}
}
