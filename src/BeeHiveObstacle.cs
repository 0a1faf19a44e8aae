/*
 * When the player hits this obstacle, it grants the named effect, records that effect as a
 * collected powerup, and hides the hive instead of damaging the player.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class BeeHiveObstacle : CollisionObstacle {

	[SerializeField]
	private string effectName;

	protected override void OnHit(PlayerEntity playerEntity) {
		Singleton<GameScene>.Instance.GivePlayerEffect(effectName);
		Singleton<GameManager>.Instance.RunManager.CollectPowerup(effectName);
		gameObject.SetActive(false);
	}
}
