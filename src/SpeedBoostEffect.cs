/*
 * Effect that raises a boost multiplier from 1 to speedBoost, holds it, and eases it back to 1,
 * with jetpack sounds at the start, during the hold and at the end. The chain runs a ramp up, then
 * Maintain for boostDuration, then a ramp down into Finish, which stops the loop sound and calls
 * EndEffect. BoostAmount exposes the current multiplier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ObleDor.Audio;
using ObleDor.Math;

public class SpeedBoostEffect : GamePlayEffect {
    [SerializeField]
    private float speedBoost = 1.5f;

    [SerializeField]
    private float rampUpTime = 0.25f;
    [SerializeField]
    private EaseType rampUpEase = EaseType.QuadIn;
    [SerializeField]
    private float rampDownTime = 1.0f;
    [SerializeField]
    private float boostDuration = 2.0f;
    [SerializeField]
    private EaseType rampDownEase = EaseType.QuadOut;

    [SerializeField]
    private AudioAsset jetPackStartSfx;
    [SerializeField]
    private AudioAsset jetPackLoopSfx;
    [SerializeField]
    private AudioAsset jetPackEndSfx;

    private AudioSource jetpackAudio;

    private float boostAmount = 1f;
    private Ease.EaseFunc easeFunc;

    public float BoostAmount { get { return boostAmount; } }

    public override GamePlayEffectType EffectType { get { return GamePlayEffectType.SpeedBoost; } }
    public override float Length { get { return (rampUpTime + boostDuration + rampDownTime); } }

    protected override void OnValidate() {
        base.OnValidate();
        // A negative peak is clamped to 0.
        speedBoost = Mathf.Max(speedBoost, 0f);

        rampUpTime = Mathf.Max(rampUpTime, 0.01f);
        rampDownTime = Mathf.Max(rampDownTime, 0.01f);

        boostDuration = Mathf.Max(boostDuration, 0.01f);
    }

    protected override void OnStartEffect() {
        AudioManager.PlayAudio(jetPackStartSfx);
        StartCoroutine(GamePlayEffectUtil.Ramp(1.0f, speedBoost, rampUpTime, rampUpEase, OnRampUpdate, MaintainBoost));
    }

    private void OnRampUpdate(float lerp) {
        // The ramp value is the multiplier itself, e.g. rising from 1.0 to 1.5 by default.
        boostAmount = lerp;
    }

    private IEnumerator Maintain() {
        jetpackAudio = AudioManager.PlayAudio(jetPackLoopSfx);
        yield return new WaitForSeconds(boostDuration);

        // Ramps down from the configured peak, so the descent starts where the hold ended.
        StartCoroutine(GamePlayEffectUtil.Ramp(speedBoost, 1.0f, rampDownTime, rampDownEase, OnRampUpdate, Finish));
    }

    private void MaintainBoost() {
        StartCoroutine(Maintain());
    }

    private void Finish() {
        AudioManager.PlayAudio(jetPackEndSfx);
        if (null != jetpackAudio) {
            jetpackAudio.Stop();
            jetpackAudio = null;
        }
        EndEffect();
    }

    protected override void OnApplyEffectMod(GamePlayEffectMod mod) {
        if (mod is SpeedBoostEffectMod) {
            SpeedBoostEffectMod upgrade = mod as SpeedBoostEffectMod;
            // Mods stack on both values: a 1.5 base with a mod of 0.5 speed and 1 s gives a peak
            // of 2.0 held for 3 s.
            this.boostDuration += upgrade.AdditionalTime;
            this.speedBoost += upgrade.AdditionalSpeed;
        }
    }
}
