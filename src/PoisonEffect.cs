/*
 * Effect that makes the ground slope sway between two configured extremes for a random time.
 * Collecting picks the hold duration; starting disables the level manager's own distortion control
 * and runs three chained coroutines: a ramp-in, a hold, and a ramp-out that blends back to the
 * level's own distortion before EndEffect and handing control back. Throughout, the sine of an
 * advancing phase sets where between the minimum and maximum curves the slope sits.
 */
using UnityEngine;
using ObleDor.Math;

public class PoisonEffect : GamePlayEffect {

    [SerializeField]
    private float minTime = 3.0f;
    [SerializeField]
    private float maxTime = 5.0f;
    [SerializeField]
    private float speed = 1.0f;
    [SerializeField]
    private float rampInTime = 0.25f;
    [SerializeField]
    private EaseType rampInEase = EaseType.QuadIn;
    [SerializeField]
    private float rampOutTime = 1.0f;
    [SerializeField]
    private EaseType rampOutEase = EaseType.QuadOut;

    [SerializeField]
    private GameLevelManager.SpeedCurveData sickenMinimumCurve;
    [SerializeField]
    private GameLevelManager.SpeedCurveData sickenMaximumCurve;
    /// <summary>
    /// Hold time picked in OnCollectEffect; Length reads it, so the value picked at collection is
    /// what StartEffect uses to time the sound.
    /// </summary>
    private float duration = 0;

    private GameLevelManager gameLevelManager;

    private float sickenAmount;
    private float time;

    public override GamePlayEffectType EffectType {
        get {
            return GamePlayEffectType.BeehivePoison;
        }
    }
    public override float Length { get { return (rampInTime + duration + rampOutTime); } }

    protected override void OnInit() {
        base.OnInit();
        gameLevelManager = GameScene.Instance.GameLevelManager;
    }

    protected override void OnValidate() {
        base.OnValidate();
        // Keeps ramp and hold times above zero so Ramp divides by a positive length, and keeps
        // maxTime at least minTime for Random.Range.
        rampInTime = Mathf.Max(rampInTime, 0.01f);
        rampOutTime = Mathf.Max(rampOutTime, 0.01f);

        duration = Mathf.Max(duration, 0.01f);
        minTime = Mathf.Max(minTime, 0);
        maxTime = Mathf.Max(maxTime, minTime);
    }

    protected override void OnCollectEffect() {
        // Float Random.Range includes both ends, so by default the hold lies between 3 and 5
        // seconds.
        duration = Random.Range(minTime, maxTime);
    }

    protected override void OnStartEffect() {
        gameLevelManager.DisableDistortionControl = true;

        time = 0.0f;
        // The phase starts at the current slope so the sway begins where the ground already is: a
        // slope halfway between the curves gives 0.5, asin(0) is 0, and sin(0) maps back to 0.5.
        sickenAmount = Mathf.InverseLerp(sickenMinimumCurve.slope, sickenMaximumCurve.slope, gameLevelManager.GroundSlope);
        time = Mathf.Asin(2.0f * sickenAmount - 1.0f);

        // During the ramp-in OnSicken advances the sway each frame; when it ends MaintainSickness
        // starts the hold.
        StartCoroutine(GamePlayEffectUtil.Ramp(1.0f, 0.0f, rampInTime, rampInEase, OnSicken, MaintainSickness));
    }

    private void OnSicken(float lerp) {
        UpdateSickenTime();
        SickenTheSlope();
    }

    private void MaintainSickness() {
        StartCoroutine(GamePlayEffectUtil.Update(duration, UpdateSick, SicknessFinished));
    }

    private void UpdateSick() {
        UpdateSickenTime();
        SickenTheSlope();
    }

    private void SicknessFinished() {
        StartCoroutine(GamePlayEffectUtil.Ramp(0.0f, 1.0f, rampOutTime, rampOutEase, OnDeSicken, Finish));
    }

    private void OnDeSicken(float lerp) {
        UpdateSickenTime();
        DesickenTheSlope(lerp);
    }

    private void Finish() {
        EndEffect();
        // Distortion control is handed back only after EndEffect has run.
        gameLevelManager.DisableDistortionControl = false;
    }

    private void UpdateSickenTime() {
        time += Time.deltaTime * speed;
        // Maps the sine from -1..1 to 0..1; with speed 1 one full sway takes about 6.28 seconds.
        sickenAmount = (Mathf.Sin(time) + 1.0f) * 0.5f;
    }

    private void SickenTheSlope() {
        float slopeAmount = Mathf.Lerp(sickenMinimumCurve.slope, sickenMaximumCurve.slope, sickenAmount);
        float curveAmount = Mathf.Lerp(sickenMinimumCurve.curve, sickenMaximumCurve.curve, sickenAmount);
        float curveModifier = Mathf.Lerp(sickenMinimumCurve.curveModifier, sickenMaximumCurve.curveModifier, sickenAmount);

        gameLevelManager.ApplyGroundSlope(slopeAmount, curveAmount, curveModifier);
    }

    private void DesickenTheSlope(float lerp) {
        float originalSlope;
        float originalCurve;
        float originalCurveModifier;
        // Reads the level's own distortion so the ramp-out can end on it: lerp rises from 0 to 1,
        // moving from the sway value to the original.
        gameLevelManager.GetDistortion(out originalSlope, out originalCurve, out originalCurveModifier);


        float slopeAmount = Mathf.Lerp(sickenMinimumCurve.slope, sickenMaximumCurve.slope, sickenAmount);
        float curveAmount = Mathf.Lerp(sickenMinimumCurve.curve, sickenMaximumCurve.curve, sickenAmount);
        float curveModifier = Mathf.Lerp(sickenMinimumCurve.curveModifier, sickenMaximumCurve.curveModifier, sickenAmount);

        slopeAmount = Mathf.Lerp(slopeAmount, originalSlope, lerp);
        curveAmount = Mathf.Lerp(curveAmount, originalCurve, lerp);
        curveModifier = Mathf.Lerp(curveModifier, originalCurveModifier, lerp);


        gameLevelManager.ApplyGroundSlope(slopeAmount, curveAmount, curveModifier);
    }

    [ContextMenu("Add Effect")]
    public void ContextAddEffect() {
        // Editor context action that works only in play mode, granting this effect by name.
        if (Application.isPlaying) {
            GameScene.Instance.GivePlayerEffect(this.EffectName);
        }
    }
}
