/*
 * Slows the player for a time once collected, exposing live forward and horizontal multipliers for
 * other code to read. On collection a random hold time is picked. On start, the multipliers ramp
 * from 1 down to the configured speeds, hold, ramp back to 1, and then end the effect. Each stage
 * starts from the previous stage's completion callback, so the hold begins only after the ramp-in
 * finishes.
 */
using System;
using System.Collections;
using Svelto.DataStructures;
using UnityEngine;
using DG.Tweening;
using ObleDor.Math;

public class SpiderWebEffect : GamePlayEffect
{

    /// <summary>
    /// Hold time between the ramps, rolled on collection and extendable by SlowTimeEffectMod.
    /// </summary>
    private float duration;

    [SerializeField, Range(0f, 1f)]
    private float forwardSpeed = 1f;

    [SerializeField, Range(0f, 1f)]
    private float horizontalSpeed = 0.5f;

    [SerializeField]
    private float minTime = 3f;

    [SerializeField]
    private float maxTime = 5f;

    [SerializeField]
    private float rampInTime = 0.25f;

    [SerializeField]
    private EaseType rampInEase = EaseType.QuadIn;

    [SerializeField]
    private float rampOutTime = 1f;

    [SerializeField]
    private EaseType rampOutEase = EaseType.QuadOut;

    /// <summary>
    /// Live multipliers; a value of 1 means no slowdown.
    /// </summary>
    private float currentForwardSpeed = 1f;
    private float currentHorizontalSpeed = 1f;

    public override GamePlayEffectType EffectType
    {
        get { return GamePlayEffectType.SpiderWeb; }
    }

    public float ForwardSpeed
    {
        get { return forwardSpeed; }
    }

    public float HorizontalSpeed
    {
        get { return horizontalSpeed; }
    }


    public override float Length
    {
        get
        {
            // Example: 0.25 + 4 + 1 = 5.25 seconds.
            return rampInTime + duration + rampOutTime;
        }
    }

    public float CurrentForwardSpeed
    {
        get { return currentForwardSpeed; }
    }

    public float CurrentHorizontalSpeed
    {
        get { return currentHorizontalSpeed; }
    }



    protected override void OnValidate()
    {
        base.OnValidate();

        forwardSpeed = Mathf.Clamp01(forwardSpeed);

        rampInTime = Mathf.Max(rampInTime, .01f);
        rampOutTime = Mathf.Max(rampOutTime, .01f);
        duration = Mathf.Max(duration, .01f);

        minTime = Mathf.Max(minTime, 0);
        // Keeps the range ordered for the Random.Range call when collected.
        maxTime = Mathf.Max(maxTime, minTime);
    }

    protected override void OnCollectEffect()
    {
       
        duration = UnityEngine.Random.Range(minTime,maxTime);
    }


    protected override void OnStartEffect()
    {
        StartCoroutine(
            GamePlayEffectUtil.Ramp(1f, 0f, rampInTime, rampInEase, OnRampUpdate, MaintainSlowdown));
    }

    private void OnRampUpdate(float lerp)
    {
        // A lerp of 0 gives the slowed values and 1 gives full speed. Ramp-in runs the lerp from 1
        // to 0, and ramp-out runs it from 0 to 1.
        currentForwardSpeed = Mathf.Lerp(forwardSpeed, 1f, lerp);
        currentHorizontalSpeed = Mathf.Lerp(horizontalSpeed, 1f, lerp);
    }

    private IEnumerator Maintain()
    {
        yield return new WaitForSeconds(duration);

        StartCoroutine(GamePlayEffectUtil.Ramp(0f, 1f, rampOutTime, rampOutEase, this.OnRampUpdate, this.Finish));
    }

    private void MaintainSlowdown()
    {
        StartCoroutine(Maintain());
    }

    private void Finish()
    {
        EndEffect();
    }


    protected override void OnApplyEffectMod(GamePlayEffectMod mod)
    {
        var slowMod = mod as SlowTimeEffectMod;
        if (slowMod != null)
        {
            // WaitForSeconds captures duration when Maintain starts, so added time counts only if
            // the mod is applied before the hold begins.
            duration += slowMod.AdditionalTime;
        }
    }
}
