/*
 * Every frame while a player exists, moves this obstacle to the position curveUp computes from its
 * own and the player's positions.
 */
using UnityEngine;

public class BalloonObstacle : CollisionObstacle {

	[SerializeField]
	private CurveUp curveUp;

	private void Update() {
		if (null != PlayerEntity) {
			cachedTransform.position = curveUp.GetPosition(cachedTransform.position, PlayerEntity.CachedTransform.position);
		}
	}
}
