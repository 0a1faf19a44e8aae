/*
 * Inspector-set animator trigger and bool parameter names for an effect, exposed through
 * GamePlayEffect.AnimationInfo.
 */
using UnityEngine;

public class GamePlayEffectAnimationInfo : MonoBehaviour {
    [SerializeField]
    private string animationTrigger = string.Empty;
    [SerializeField]
    private string animationBool = string.Empty;

    public string AnimationTrigger { get { return animationTrigger; } }
    public string AnimationBool { get { return animationBool; } }
}
