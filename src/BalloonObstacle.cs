using UnityEngine;

public class BalloonObstacle : CollisionObstacle {

	[SerializeField]
	private CurveUp curveUp;

	private void Update() {
		if (null != PlayerEntity) {
			Vector3 position = curveUp.GetPosition(cachedTransform.position, PlayerEntity.CachedTransform.position);
			cachedTransform.position = position;
		}
	}
}
