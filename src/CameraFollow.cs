/*
 * Each LateUpdate moves this transform toward target.position + offset with Vector3.SmoothDamp,
 * using dampening as the smooth time and maxSpeed as a speed cap. Reset clears the carried
 * velocity, and with no target the transform stays where it is.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;

    [SerializeField] private float dampening = 1f;
    [SerializeField] private Vector3 offset;
    [Tooltip("The max speed of the smooth damp. Set to 0 for uncapped.")]
    [SerializeField] private float maxSpeed = 100f;

    private Vector3 velocity;
    private Transform cachedTransform;

    private void Awake()
    {
        cachedTransform = transform;
    }

    [ContextMenu("Set Offset")]
    public void SetOffset()
    {
        if (null != target)
        {
            offset = cachedTransform.position - target.position;
        }
    }

    public void Reset()
    {
        velocity = Vector3.zero;
    }

    private void LateUpdate()
    {
        if (null == target)
        {
            return;
        }

        // A value of 0 selects the overload with no speed cap; OnValidate turns negative values
        // into 0.
        if (maxSpeed == 0f)
        {
            cachedTransform.position = Vector3.SmoothDamp(cachedTransform.position, target.position + offset, ref velocity, dampening);
        }
        else
        {
            cachedTransform.position = Vector3.SmoothDamp(cachedTransform.position, target.position + offset, ref velocity, dampening, maxSpeed);
        }
    }

    private void OnValidate()
    {
        if (0f > maxSpeed)
        {
            maxSpeed = 0f;
        }
    }
}
