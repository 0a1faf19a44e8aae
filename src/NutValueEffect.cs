/*
 * Pooled HUD pop-up. Each time it is enabled, it moves under the HUD, starts at a set anchored
 * position, can replay an intro animation, and tweens with iTween toward the HUD's nuts counter.
 * It then returns itself to the pool. Without a GameScene or HUD it goes straight back to the
 * pool. iTween calls UpdatePosition and TweenComplete by name, so renaming them breaks the tween.
 */
using UnityEngine;
using UnityEngine.Events;
using ObleDor.Core.Data;

[RequireComponent(typeof(RectTransform))]
public class NutValueEffect : MonoBehaviour
{
    [SerializeField] private Vector2 startPosition;
    [SerializeField] private Animator animator;
    
    private RectTransform rectTransform;

    [SerializeField] private float tweenTime = 1f;
    [SerializeField] private iTween.EaseType tweenEasing = iTween.EaseType.linear;
    [SerializeField] private string animatorIntroState = string.Empty;

    private void OnEnable()
    {
        if (null != Singleton<GameScene>.Instance && null != Singleton<GameScene>.Instance.Hud)
        {
            if (null == rectTransform)
                rectTransform = GetComponent<RectTransform>();

            // false keeps local layout rather than world position, so anchoredPosition is applied
            // in HUD space.
            rectTransform.SetParent(Singleton<GameScene>.Instance.Hud.transform, false);
            rectTransform.anchoredPosition = startPosition;

            PlayEffect();
        }
        else
        {
            Singleton<GameObjectPool>.Instance.Unload(gameObject);
        }
    }

    private void PlayEffect()
    {
        if (null != animator)
        {
            // Rebind resets the animator so a reused instance starts the intro again.
            animator.Rebind();
            animator.Play(animatorIntroState);
        }
        
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", transform.localPosition,
                "to", transform.parent.InverseTransformPoint(Singleton<GameScene>.Instance.Hud.NutsTextTransform.position),
                "time", tweenTime,
                "easetype", tweenEasing,
                "onupdate", "UpdatePosition",
                "oncomplete", "TweenComplete"));
    }

    private void UpdatePosition(Vector3 value)
    {
        rectTransform.anchoredPosition = value;
    }

    void TweenComplete()
    {
        Singleton<GameObjectPool>.Instance.Unload(gameObject);
    }
}
