/*
 * Effect lasting a fixed inspector time; invulnerability comes from the base flag, and the end is
 * scheduled by Invoke.
 */
using UnityEngine;

public class InvulernableEffect : GamePlayEffect {
    [SerializeField]
    private float time = 5.0f;

    public override GamePlayEffectType EffectType { get { return GamePlayEffectType.Invulnerable; } }
    public override float Length { get { return time; } }

    protected override void OnStartEffect() {
        this.Invoke("EndEffect", time);
    }
}
