/*
 * Turns this transform toward the target each LateUpdate without moving it, slerping by speed ×
 * deltaTime so a larger speed converges faster; with no target it does nothing.
 */
using UnityEngine;

public class CameraLookAt : MonoBehaviour
{
    public Transform target;

    [SerializeField] private float speed = 1f;

    private Vector3 velocity;
    private Transform cachedTransform;

    private void Awake()
    {
        cachedTransform = transform;
    }

    private void LateUpdate()
    {
        if (null == target)
        {
            return;
        }

        var lookAtRotation = Quaternion.LookRotation(target.position - cachedTransform.position);
        cachedTransform.rotation = Quaternion.Slerp(cachedTransform.rotation, lookAtRotation, speed * Time.deltaTime);
    }
}
