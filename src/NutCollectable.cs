/*
 * Nut pickup of a configured type. Collecting it reports the type to the run manager and to the
 * player. Golden nuts resist magnetization unless the player's magnet effect includes gold nuts.
 * The public replacement link and flag are cleared both on spawn and on collect, so they never
 * carry over between uses. The spin and scale setters apply straight to the transform.
 */
using ObleDor.Core.Data;
using ObleDor.Audio;

using UnityEngine;

public class NutCollectable : Collectable
{
    /// <summary>
    /// Chosen per spawn point by NutCollectablePattern, which draws each choice in its own gizmo
    /// color.
    /// </summary>
    public enum SpawnPreference
    {
        None,
        Standard,
        Gold
    }

    [SerializeField] private NutType nutType;
    [SerializeField] private AudioAsset transmuteSfx;
    [SerializeField] private GameObject replacementEffect;

    [HideInInspector] public NutCollectable replacement;
    [HideInInspector] public bool isReplacement;

    [SerializeField] private bool isTransmutable = true;

    private bool allowSpinning = true;
    private float scale = 1f;

    public bool IsGolden
    {
        get
        {
            return NutType.Gold == nutType;
        }
    }

    public bool IsTransmutable
    {
        get
        {
            return isTransmutable;
        }
    }

    public AudioAsset TransmuteSfx { get { return transmuteSfx; } }
    public GameObject ReplacementEffect { get { return replacementEffect; } }

    public bool AllowSpinning
    {
        get
        {
            return allowSpinning;
        }
        set
        {
            allowSpinning = value;
            var randomRotation = GetComponent<RandomRotation>();
            if (null != randomRotation)
            {
                randomRotation.enabled = allowSpinning;
                // Rotation snaps back to identity whenever spinning is toggled, so a nut that
                // stops spinning sits upright rather than frozen mid-turn.
                cachedTransform.rotation = Quaternion.identity;
            }
        }
    }

    public float Scale
    {
        get
        {
            return scale;
        }
        set
        {
            scale = value;
            // Scale is uniform, so a value of 0.5 halves the nut on all three axes.
            cachedTransform.localScale = scale * Vector3.one;
        }
    }

    protected override void OnSpawn()
    {
        replacement = null;
        isReplacement = false;
    }

    protected override void OnCollect()
    {
        Singleton<GameManager>.Instance.RunManager.CollectNuts(nutType);
        PlayerEntity.CollectNut(nutType);

        replacement = null;
        isReplacement = false;
    }

    protected override bool PreventMagnetization()
    {
        return IsGolden && !PlayerEntity.CollectableMagnetEffect.IncludeGoldNuts;
    }
}
