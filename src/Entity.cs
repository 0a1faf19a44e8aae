/*
 * Unity base component that stores its Transform once in Awake so subclasses can reuse it.
 */
using UnityEngine;

public class Entity : MonoBehaviour {
	[SerializeField]
	protected Animator targetAnimator;
	
	protected Transform cachedTransform;
    public Transform CachedTransform
    {
        get { return cachedTransform; }
    }

    /// <summary>
    /// Overrides must call base.Awake, or CachedTransform stays null.
    /// </summary>
    protected virtual void Awake()
    {
        cachedTransform = transform;
    }
}
