/*
 * On enable, the animator is rebound and layer 1 plays the intro state; a player collider entering
 * the trigger fires "open".
 */
using UnityEngine;

public class GondolaDoorObstacle : CollisionObstacle {

	[SerializeField]
	private Animator targetAnimator;
	[SerializeField]
	private string introState = "Null";

	private void OnEnable() {
		targetAnimator.Rebind();
		targetAnimator.Play(introState, 1);
	}

	void OnTriggerEnter(Collider other) {
		PlayerEntity playerEntity = other.GetComponentInParent<PlayerEntity>();
		if (null != playerEntity) {
			targetAnimator.SetTrigger("open");
		}
	}
}
