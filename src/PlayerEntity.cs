/*
 * Holds the player character's state: speed over run time, health, invulnerability, active
 * gameplay effects, crash handling and chomp sounds. Update advances a run clock and samples the
 * forward and horizontal speed curves while the player is unlocked and has no speed boost.
 * CurrentSpeed and HorizontalSpeed multiply those samples by any active boost, slow-time or web
 * effect. GiveEffect and RemoveEffect keep one field per effect type and drive animator flags.
 * Damage lowers health and reports the hit, then either grants brief invulnerability or plays the
 * crash, ends the game and removes the rigidbody.
 */
using System.Collections.Generic;
using UnityEngine;
using ObleDor.Audio;
using ObleDor.Core.Data;

public class PlayerEntity : Entity
{
    [SerializeField] private Transform followTransform;
    [SerializeField] private CrashTriggerSet defaultCrashTriggers;

    /// <summary>
    /// Filled in by OnValidate; Locked switches its enabled state.
    /// </summary>
    [SerializeField] [HideInInspector]
    private PlayerMovement playerMovement;

    [SerializeField] private CharacterCustomizer characterCustomizer;

    [Header("Level Stats")] 
    [SerializeField] private AnimationCurve forwardSpeedCurve;
    [SerializeField] private AnimationCurve horizontalSpeedCurve;
    [SerializeField] private bool isInvulnerable;
    [SerializeField] private GameObject beehivePoisonEffect;

    [Header("Misc")] 
    [SerializeField] private PlayerCrashHelmet crashHelmet;

    [Header("Audio")] 
    [SerializeField] private PlayRandomSFX nutChompSfx;
    [SerializeField] private PlayRandomSFX goldNutChompSfx;
    [SerializeField] private PlayRandomSFX celebrateSfx;

    /// <summary>
    /// Raw curve samples; CurrentSpeed and HorizontalSpeed give the values adjusted by effects.
    /// </summary>
    private float currentForwardSpeed;
    private float currentHorizontalSpeed;

    private bool locked;
    /// <summary>
    /// Set by GiveEffect and cleared by RemoveEffect; null means that effect is not active.
    /// </summary>
    private SpeedBoostEffect speedBoostEffect;
    private SlowTimeEffect slowTimeEffect;
    private CollectableMagnetEffect collectableMagnetEffect;
    private CrashHelmetEffect crashHelmetEffect;
    private SpiderWebEffect spiderWebEffect;
    private ReplacementNutEffect replacementEffect;
    
    [SerializeField] private float crashSideDistance = 1.0f;
    [Header("Player Stats")] 
    [SerializeField] private int health = 1;
    [Header("Effects")] 
    [SerializeField] private string collisionInvulernableEffectName = "collisionInvulnerable";
    [SerializeField] private float attractionDistance = 8f;
    [SerializeField] private float attractionSpeed = 2f;
    [Header("Animator")] 
    [SerializeField] private string introState = "introSequence";
    [SerializeField] private float breakFreeTime = 0.5f;

    /// <summary>
    /// Holds every effect that currently grants invulnerability, so the flag stays on until the
    /// last one is removed; 3 is only the starting capacity.
    /// </summary>
    private readonly List<GamePlayEffect> invulnerableList = new List<GamePlayEffect>(3);

    /// <summary>
    /// Seconds of unlocked, unboosted run time; the speed curves, DistanceCovered and
    /// TimeToCoverDistance all read it.
    /// </summary>
    private float time;

    public bool Locked
    {
        get
        {
            return locked;
        }
        set
        {
            // Locking also disables PlayerMovement, and Update stops advancing the clock.
            locked = value;
            if (null != playerMovement)
                playerMovement.enabled = !locked;
        }
    }

    public CharacterCustomizer CharacterCustomizer => characterCustomizer;

    public Transform FollowTransform => followTransform;

    public bool IsInvulnerable
    {
        get
        {
            return isInvulnerable;
        }
    }

    public float CurrentSpeed
    {
        get
        {
            // Example: forward 10, boost 1.5 and slow-time 0.5 give 7.5; a web multiplies in the
            // same way.
            float currentSpeed = currentForwardSpeed;

            if (null != speedBoostEffect)
                currentSpeed *= speedBoostEffect.BoostAmount;

            if (null != slowTimeEffect)
                currentSpeed *= slowTimeEffect.CurrentForwardSpeed;

            if (null != spiderWebEffect)
                currentSpeed *= spiderWebEffect.CurrentForwardSpeed;

            return currentSpeed;
        }
    }

    public float UnmodifiedSpeed => currentForwardSpeed;

    public float HorizontalSpeed
    {
        get
        {
            float currentHSpeed = currentHorizontalSpeed;

            if (null != slowTimeEffect)
                currentHSpeed *= slowTimeEffect.CurrentHorizontalSpeed;

            if (null != spiderWebEffect)
                currentHSpeed *= spiderWebEffect.CurrentHorizontalSpeed;

            return currentHSpeed;
        }
    }

    public int CurrentHealth
    {
        get
        {
            return health;
        }
        set
        {
            // The helmet shows health minus one stacks, so health 3 shows 2 and health 1 shows
            // none.
            health = value;

            if (null != crashHelmet)
                crashHelmet.SetStackCount(health - 1);
        }
    }

    public Animator TargetAnimator => targetAnimator;

    public PlayerMovement PlayerMovement => playerMovement;

    public CollectableMagnetEffect CollectableMagnetEffect => collectableMagnetEffect;

    public SlowTimeEffect SlowTimeEffect => slowTimeEffect;

    public float AttractionDistance => attractionDistance;

    public float AttractionSpeed => attractionSpeed;

    public float BreakFreeTime => breakFreeTime;
    
    #region Unity Methods

    protected override void Awake()
    {
        base.Awake();

        // Movement starts disabled; setting Locked to false turns it on.
        playerMovement.enabled = false;
    }

    private void Start()
    {
        // Speeds start at the curve values for time 0 until Update moves the clock.
        currentForwardSpeed = forwardSpeedCurve.Evaluate(0);
        currentHorizontalSpeed = horizontalSpeedCurve.Evaluate(0);

        time = 0;
    }

    private void OnValidate()
    {
        if (null == playerMovement)
            playerMovement = GetComponent<PlayerMovement>();

        if (null == crashHelmet)
            crashHelmet = GetComponent<PlayerCrashHelmet>();

        if (null == characterCustomizer)
            characterCustomizer = GetComponent<CharacterCustomizer>();
    }

    private void Update()
    {
        // If speedBoostEffect is null we update speed regularly
        if (!Locked && null == speedBoostEffect)
        {
            // While a boost is active, the clock and speeds stay frozen, so the curve resumes
            // where it paused once the boost is removed.
            time += Time.deltaTime;
            currentForwardSpeed = forwardSpeedCurve.Evaluate(time);
            currentHorizontalSpeed = horizontalSpeedCurve.Evaluate(time);
        }
    }

    #endregion Unity Methods

    #region Public Methods

    public bool Damage(int amount, Collision collisionData, CrashTriggerSet crashTriggers, string source)
    {
        // An invulnerable player takes no damage, nothing is reported and the call returns false.
        if (isInvulnerable)
            return false;

        Debug.Log("Player collision occurred:");
        if (null != collisionData)
        {
            Debug.Log("Character: " + collisionData.contacts[0].otherCollider.gameObject.name, collisionData.contacts[0].otherCollider.gameObject);
            Debug.Log("Obstacle: " + collisionData.contacts[0].thisCollider.gameObject.name, collisionData.contacts[0].thisCollider.gameObject);
        }

        // Goes through CurrentHealth so the helmet display follows the new value.
        CurrentHealth -= amount;

        // Example: health 2 hit for 1 drops to 1, which ends the helmet effect.
        if (null != crashHelmetEffect && 1 == health)
            crashHelmetEffect.EndEffect();

        Singleton<GameManager>
            .Instance
            .RunManager
            .Collision(source);

        // The fatal path returns true; non-fatal hits return false below.
        if (0 >= health)
        {
            CrashTriggerSet.Position position = CrashTriggerSet.Position.Center;

            if (null != collisionData)
            {
                // Example: obstacle spanning x 0 to 4, crashSideDistance 1. A player at x 0.5 has
                // dLeft 0.5 and dRight 3.5, so Left is chosen. A player at 2 has both at 2 and
                // stays Center.
                Collider obstacleCollider = collisionData.contacts[0].thisCollider;
                float dLeft = cachedTransform.position.x - obstacleCollider.bounds.min.x;
                float dRight = obstacleCollider.bounds.max.x - cachedTransform.position.x;

                if (dLeft < dRight)
                {
                    // Closer to the left
                    if (dLeft < crashSideDistance)
                        position = CrashTriggerSet.Position.Left;
                }
                else if (dRight < crashSideDistance)
                {
                    // Closer to the right
                    position = CrashTriggerSet.Position.Right;
                }
            }

            targetAnimator.SetTrigger(CrashTriggerSet.GetTrigger(defaultCrashTriggers, crashTriggers, position));
            // Unscaled time lets the crash animation play regardless of Time.timeScale.
            targetAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;

            Singleton<GameScene>
                .Instance
                .GameOver(source);

            PlayEffects(true);

            // Removing the rigidbody stops the player's physics simulation after the crash.
            Destroy(GetComponent<Rigidbody>());

            return true;
        }

        // Non-fatal hits grant the effect named by collisionInvulernableEffectName through
        // GameScene.
        Singleton<GameScene>
            .Instance
            .GivePlayerEffect(collisionInvulernableEffectName);

        return false;
    }

    public void GiveEffect(GamePlayEffect effect)
    {
        // The trigger fires once; the bool stays true until RemoveEffect clears it.
        if (null != effect.AnimationInfo)
        {
            if (!string.IsNullOrEmpty(effect.AnimationInfo.AnimationTrigger))
                TargetAnimator.SetTrigger(effect.AnimationInfo.AnimationTrigger);

            if (!string.IsNullOrEmpty(effect.AnimationInfo.AnimationBool))
                TargetAnimator.SetBool(effect.AnimationInfo.AnimationBool, true);
        }

        // A second effect of the same type replaces the stored reference; beehive poison only
        // switches its object on.
        switch (effect.EffectType)
        {
            case GamePlayEffectType.SpeedBoost:
                speedBoostEffect = effect as SpeedBoostEffect;
                break;
            case GamePlayEffectType.CollectableMagnet:
                collectableMagnetEffect = effect as CollectableMagnetEffect;
                break;
            case GamePlayEffectType.SlowTime:
                slowTimeEffect = effect as SlowTimeEffect;
                break;
            case GamePlayEffectType.CrashHelmet:
                crashHelmetEffect = effect as CrashHelmetEffect;
                break;
            case GamePlayEffectType.SpiderWeb:
                spiderWebEffect = effect as SpiderWebEffect;
                break;
            case GamePlayEffectType.BeehivePoison:
                beehivePoisonEffect.SetActive(true);
                break;
            case GamePlayEffectType.ReplacementNut:
                replacementEffect = effect as ReplacementNutEffect;
                break;
        }

        // The effect is collected before it starts.
        effect.CollectEffect();
        effect.StartEffect();
    }

    public void Celebrate()
    {
        celebrateSfx.Play();
    }

    public void PlayReaction(string[] reactionTriggers)
    {
        // Reactions are skipped with no animator or while a boost, magnet or replacement effect is
        // active; reactionTriggers needs at least one entry.
        if (null == targetAnimator || null != speedBoostEffect || null != collectableMagnetEffect || null != replacementEffect)
            return;

        // The int Random.Range excludes its maximum, so any index from 0 to Length - 1 can be
        // picked.
        targetAnimator.SetTrigger(reactionTriggers[Random.Range(0, reactionTriggers.Length)]);
    }

    public void RemoveEffect(GamePlayEffect effect)
    {
        // Only the bool needs resetting; triggers are consumed by the animator.
        if (null != effect.AnimationInfo && !string.IsNullOrEmpty(effect.AnimationInfo.AnimationBool))
            TargetAnimator.SetBool(effect.AnimationInfo.AnimationBool, false);

        switch (effect.EffectType)
        {
            case GamePlayEffectType.SpeedBoost:
                speedBoostEffect = null;
                break;
            case GamePlayEffectType.CollectableMagnet:
                collectableMagnetEffect = null;
                break;
            case GamePlayEffectType.SlowTime:
                slowTimeEffect = null;
                break;
            case GamePlayEffectType.CrashHelmet:
                crashHelmetEffect = null;
                break;
            case GamePlayEffectType.SpiderWeb:
                // Since spider web effect can overlap, make sure we're removing the effect we're thinking we are
                if (spiderWebEffect == effect)
                    spiderWebEffect = null;
                break;
            case GamePlayEffectType.BeehivePoison:
                beehivePoisonEffect.SetActive(false);
                break;
            case GamePlayEffectType.ReplacementNut:
                replacementEffect = null;
                break;
        }
    }

    public void PlayIntro()
    {
        // Locking freezes movement and the run clock while the intro plays from its start.
        Locked = true;

        targetAnimator.Rebind();
        targetAnimator.Play(introState, -1, 0);
    }

    public void AddInvulnerable(GamePlayEffect effect)
    {
        invulnerableList.Add(effect);

        isInvulnerable = true;
    }

    public void RemoveInvulnerable(GamePlayEffect effect)
    {
        // Removing an effect that is not in the list leaves it unchanged; the flag is recomputed
        // from the count.
        invulnerableList.Remove(effect);

        isInvulnerable = invulnerableList.Count > 0;
    }

    /// <summary>
    /// Estimates distance over the next time seconds from the current clock with the raw curve,
    /// ignoring effects. Example: clock 0, time 2.5, constant speed 10 gives 10 + 10 + 0.5 × 10 =
    /// 25.
    /// </summary>
    public float DistanceCovered(float time)
    {
        if (0f >= time)
            return 0f;

        int secondCount = Mathf.FloorToInt(time);
        float localTime = this.time;
        float distance = 0f;
        for (int i = 1; i <= secondCount; i++)
        {
            localTime++;
            distance += forwardSpeedCurve.Evaluate(localTime);
        }

        // The leftover fraction uses the speed at the end of the next whole second.
        distance += ((time - secondCount) * forwardSpeedCurve.Evaluate(localTime + 1));

        return distance;
    }

    /// <summary>
    /// The inverse of DistanceCovered: counts whole seconds of curve speed from the current clock
    /// until the distance is used up. Example: constant 10 and distance 25 leave 15, then 5; in the
    /// third second 10 &gt; 5, so localTime = 3 + 0.5 - 1 = 2.5.
    /// </summary>
    public float TimeToCoverDistance(float distance)
    {
        if (0f >= distance)
            return 0f;

        float remaining = distance;
        float localTime = 0;

        while (remaining > 0f)
        {
            localTime++;
            float speed = forwardSpeedCurve.Evaluate(localTime + time);
            if (speed > remaining)
            {
                // this second is flown only in part: its fraction stands in for the whole second counted above
                localTime += (remaining / speed) - 1f;
                // -1 ends the loop; a second whose speed exactly equals the remainder instead
                // leaves 0 and a whole count.
                remaining = -1f;
            }
            else
            {
                remaining -= speed;
            }
        }

        return localTime;
    }

    #endregion Public Methods

    #region Private Methods

    private void PlayEffects(bool isDeath)
    {
        // Only PlayerEffect components on this object whose death flag matches isDeath are played.
        foreach (PlayerEffect effect in GetComponents<PlayerEffect>())
        {
            if (isDeath == effect.IsDeathEffect)
                effect.Play();
        }
    }

    public void CollectNut(NutType nutType)
    {
        // Gold nuts get their own chomp sound; every other type uses the regular one.
        if (nutType == NutType.Gold)
            goldNutChompSfx.Play();
        else
            nutChompSfx.Play();
    }
    
    #endregion Private Methods
}
