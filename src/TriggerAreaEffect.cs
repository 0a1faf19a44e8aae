/*
 * Base for actions a TriggerArea plays when the player exits. The area reference is filled by
 * OnValidate in the editor and serialized, so it is available in builds.
 */
using UnityEngine;

[RequireComponent(typeof(TriggerArea))]
public abstract class TriggerAreaEffect : MonoBehaviour
{
    #region Variables

    [SerializeField]
    [HideInInspector]
    protected TriggerArea triggerArea = null;
    #endregion

    #region Accessors

    public PlayerEntity PlayerEntity { get { return triggerArea.PlayerEntity; } }
    #endregion

    #region Monobehavior Events

    void OnValidate()
    {
        if(null == triggerArea)
        {
            triggerArea = GetComponent<TriggerArea>();
        }
    }
    #endregion

    public abstract void Play();
}
