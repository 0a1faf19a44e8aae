/*
 * Effect that swaps collectable nuts for a replacement prefab within a radius for a set time, then
 * tells the spawner to end the replacement, keeping it when permanent is set. The end is scheduled
 * with Invoke on EndEffect, and ReplacementNutEffectMod upgrades add to the time.
 */
using UnityEngine;

public class ReplacementNutEffect : GamePlayEffect {
    [SerializeField]
    private NutCollectable replacementPrefab;

    [SerializeField]
    private bool permanent;
    [SerializeField]
    private float time = 5f;
    [SerializeField]
    private float radius = -1f;

    public override GamePlayEffectType EffectType { get { return GamePlayEffectType.ReplacementNut; } }
    public override float Length { get { return time; } }

    protected override void OnStartEffect() {
        this.Invoke("EndEffect", time);
        GameScene.Instance.GameLevelManager.CollectableSpawner.ReplaceNuts(replacementPrefab, radius);
    }

    protected override void OnEndEffect() {
        base.OnEndEffect();
        GameScene.Instance.GameLevelManager.CollectableSpawner.EndReplacement(permanent);
    }

    protected override void OnApplyEffectMod(GamePlayEffectMod mod) {
        if( mod is ReplacementNutEffectMod) {
            ReplacementNutEffectMod upgrade = mod as ReplacementNutEffectMod;
            // Mods add up: a 5 s base plus two 2 s mods gives 9 s.
            time += upgrade.AdditionalTime;
        }
    }
}
