/*
 * Pickup that grants a named gameplay effect and records it as a collected powerup. Init looks up
 * the effect and subscribes to effect events; while active, the pickup hides itself when both an
 * incoming effect and its own effect block powerup spawning.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class EffectCollectable : Collectable {

	[SerializeField]
	private string effectName;

	private GamePlayEffect effect;

	public override bool CanSpawn { get { return Singleton<GameScene>.Instance.IsPlayerEffectAvailable(effectName); } }

	protected override void Init() {
		GameManager.EventManager.AddListener<EffectEvent>(OnEffect);
		Singleton<GameScene>.Instance.EffectLibrary.GetEffect(effectName, out effect);
	}

	private void OnDestroy() {
		// The listener is removed only while the game manager still exists, for example during
		// shutdown.
		if (Singleton<GameManager>.IsActive) {
			GameManager.EventManager.RemoveListener<EffectEvent>(OnEffect);
		}
	}

	protected override void OnCollect() {
		Singleton<GameScene>.Instance.GivePlayerEffect(effect);
		Singleton<GameManager>.Instance.RunManager.CollectPowerup(effectName);
	}

	private void OnEffect(EffectEvent ev) {
		if (gameObject.activeSelf) {
			if (ev.effect.BlockPowerupSpawning && null != effect && effect.BlockPowerupSpawning) {
				gameObject.SetActive(false);
			}
		}
	}
}
