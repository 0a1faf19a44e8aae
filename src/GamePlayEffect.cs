/*
 * Base component for timed player effects: subclasses supply the type and length, and override the
 * empty On* hooks. Init must run before StartEffect or EndEffect, since it caches the player
 * entity they use for invulnerability and removal. StartEffect clears any earlier run, marks the
 * effect unfinished, plays its sound for Length seconds and broadcasts the start. Subclasses close
 * the run by calling EndEffect, which undoes invulnerability, removes the effect from the player
 * and broadcasts the end. Upgrades arrive through ApplyEffectMod.
 */
using UnityEngine;

public abstract class GamePlayEffect : MonoBehaviour {
    [SerializeField]
    private string effectName;
    [SerializeField]
    private bool makeInvulnerable;
    [SerializeField]
    private bool blockPowerupSpawning;
    [SerializeField]
    private bool useDisplay;
    [SerializeField]
    private PlayRandomSFX collectSfx;

    [SerializeField, HideInInspector]
    protected GamePlayEffectAnimationInfo animationInfo;
    [HideInInspector, SerializeField]
    protected GamePlayEffectSfxInfo sfxInfo;

    protected bool finished = true;
    protected PlayerEntity playerEntity;
    protected bool unlocked;

    public abstract GamePlayEffectType EffectType { get; }
    public abstract float Length { get; }

    public string EffectName { get { return effectName; } }
    public bool IsFinished { get { return finished; } }
    public GamePlayEffectAnimationInfo AnimationInfo { get { return animationInfo; } }
    public GamePlayEffectSfxInfo SfxInfo { get { return sfxInfo; } }
    public bool Unlocked { get { return unlocked; } }

    public bool BlockPowerupSpawning {
        get {
            return blockPowerupSpawning;
        }
    }

    public bool UseDisplay {
        get {
            return useDisplay;
        }
    }

    /// <summary>
    /// In the editor, fills the animation and sound references from components on the same object
    /// when they are unassigned.
    /// </summary>
    protected virtual void OnValidate() {
        if (null == animationInfo) {
            animationInfo = GetComponent<GamePlayEffectAnimationInfo>();
        }

        if (null == sfxInfo) {
            sfxInfo = GetComponent<GamePlayEffectSfxInfo>();
        }
    }

    public void Init() {
        this.playerEntity = GameScene.Instance.PlayerManager.PlayerEntity;
        OnInit();
    }

    public void CollectEffect() {
        if (collectSfx != null) {
            collectSfx.Play();
        }
        OnCollectEffect();
    }

    public void StartEffect() {
        // Stop cancels the previous run's sound and every coroutine on this component, including
        // subclass ramp chains, so restarting an active effect does not run two timelines at once.
        Stop();
        this.finished = false;

        if (makeInvulnerable) {
            // The same instance is passed to RemoveInvulnerable in EndEffect.
            playerEntity.AddInvulnerable(this);
        }

        if (null != sfxInfo) {
            // The sound is timed to the full Length, so subclasses that derive Length from fields
            // must have those set before this call.
            sfxInfo.PlaySfx(Length);
        }

        OnStartEffect();
        EffectEvent.Send(this, true);
    }

    public void EndEffect() {
        this.finished = true;

        if (makeInvulnerable) {
            playerEntity.RemoveInvulnerable(this);
        }
        OnEndEffect();
        playerEntity.RemoveEffect(this);

        EffectEvent.Send(this, false);
    }

    protected virtual void OnInit() {

    }

    protected virtual void OnCollectEffect() {

    }

    protected virtual void OnStartEffect() {

    }

    protected virtual void OnEndEffect() {

    }

    public void ApplyEffectMod(GamePlayEffectMod mod) {
        // Unlock mods are handled here for every effect type; subclasses still receive them
        // through OnApplyEffectMod.
        if (mod is EffectModUnlock) {
            unlocked = true;
        }
        OnApplyEffectMod(mod);
    }

    protected virtual void OnApplyEffectMod(GamePlayEffectMod mod) {

    }

    public virtual void Stop() {
        if (null != sfxInfo) {
            sfxInfo.Stop();
        }
        StopAllCoroutines();
    }
}
