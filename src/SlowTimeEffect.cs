/*
 * Effect that scales forward and sideways speed down to configured fractions and back. Starting
 * plays the ramp-in sound and eases from full speed to the slow values; Maintain then holds them
 * for duration with a looping sound, and a ramp-out eases back before Finish stops the loop and
 * ends the effect. The current multipliers are exposed as CurrentForwardSpeed and
 * CurrentHorizontalSpeed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObleDor.Audio;
using ObleDor.Math;

public class SlowTimeEffect : GamePlayEffect {

    [SerializeField, Range(0, 1.0f)]
    private float forwardSpeed = 0.25f;
    [SerializeField, Range(0, 1.0f)]
    private float horizontalSpeed = 0.5f;
    [SerializeField]
    private float rampInTime = 0.25f;
    [SerializeField]
    private EaseType rampInEase = EaseType.QuadIn;
    [SerializeField]
    private float rampOutTime = 1.0f;
    [SerializeField]
    private EaseType rampOutEase = EaseType.QuadOut;
    [SerializeField]
    private float duration = 2.0f;

    [SerializeField]
    private AudioAsset rampInSfx;
    [SerializeField]
    private AudioAsset loopSfx;
    [SerializeField]
    private AudioAsset rampOutSfx;

    private AudioSource loopAudio;

    /// <summary>
    /// Multipliers start at 1, meaning no slowdown, and the ramp-out brings them back to 1.
    /// </summary>
    private float currentForwardSpeed = 1f;
    private float currentHorizontalSpeed = 1f;
    private Ease.EaseFunc easeFunc;

    public override GamePlayEffectType EffectType { get { return GamePlayEffectType.SlowTime; } }

    public float ForwardSpeed { get { return forwardSpeed; } }
    public float HorizontalSpeed { get { return horizontalSpeed; } }
    public override float Length { get { return (rampInTime + duration + rampOutTime); } }

    public float CurrentForwardSpeed { get { return currentForwardSpeed; } }
    public float CurrentHorizontalSpeed { get { return currentHorizontalSpeed; } }

    protected override void OnValidate() {
        base.OnValidate();
        forwardSpeed = Mathf.Clamp01(forwardSpeed);

        // Positive ramp and hold times keep Ramp's elapsed/length division defined.
        rampInTime = Mathf.Max(rampInTime, 0.01f);
        rampOutTime = Mathf.Max(rampOutTime, 0.01f);

        duration = Mathf.Max(duration, 0.01f);
    }

    protected override void OnStartEffect() {
        AudioManager.PlayAudio(rampInSfx);
        StartCoroutine(GamePlayEffectUtil.Ramp(1.0f, 0.0f, rampInTime, rampInEase, OnRampUpdate, MaintainSlowdown));
    }

    private void OnRampUpdate(float lerp) {
        // lerp 0 gives the slow speed and 1 gives full speed; e.g. forwardSpeed 0.25 at lerp 0.5
        // gives 0.625.
        currentForwardSpeed = Mathf.Lerp(forwardSpeed, 1.0f, lerp);
        currentHorizontalSpeed = Mathf.Lerp(horizontalSpeed, 1.0f, lerp);
    }

    private IEnumerator Maintain() {
        loopAudio = AudioManager.PlayAudio(loopSfx);

        yield return new WaitForSeconds(duration);

        StartCoroutine(GamePlayEffectUtil.Ramp(0.0f, 1.0f, rampOutTime, rampOutEase, OnRampUpdate, Finish));
    }

    private void MaintainSlowdown() {
        StartCoroutine(Maintain());
    }

    private void Finish() {
        AudioManager.PlayAudio(rampOutSfx);
        if (null != loopAudio) {
            loopAudio.Stop();
            loopAudio = null;
        }
        EndEffect();
    }

    protected override void OnApplyEffectMod(GamePlayEffectMod mod) {
        if (mod is SlowTimeEffectMod) {
            SlowTimeEffectMod upgrade = mod as SlowTimeEffectMod;
            // Mods lengthen only the hold; the ramp times stay fixed.
            this.duration += upgrade.AdditionalTime;
        }
    }
}
