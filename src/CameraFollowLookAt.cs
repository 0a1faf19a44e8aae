/*
 * Follows and looks at the target together. Each LateUpdate smooths the position toward target +
 * offset with SmoothDamp, then slerps the rotation toward facing the target at lookAtSpeed ×
 * deltaTime. Position and rotation are written in one call, and Reset clears the follow velocity.
 */
using UnityEngine;

public class CameraFollowLookAt : MonoBehaviour
{
    public Transform target;

    [SerializeField] private float dampening = 1f;
	[Header("Follow")]
    [SerializeField] private Vector3 offset;
    [Tooltip("The max speed of the smooth damp. Set to 0 for uncapped.")]

    private Transform cachedTransform;
    private Vector3 followVelocity;

	[Header("Look At")]
    [SerializeField] private float lookAtSpeed = 1f;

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

        var targetPosition = target.position;

        var followPosition = Vector3.SmoothDamp(cachedTransform.position, targetPosition + offset, ref followVelocity, dampening);
        // The direction is measured from this frame's smoothed position, so the rotation matches
        // where the camera ends up.
        var lookAtRotation = Quaternion.LookRotation(targetPosition - followPosition);
        var nextRotation = Quaternion.Slerp(cachedTransform.rotation, lookAtRotation, lookAtSpeed * Time.deltaTime);
        cachedTransform.SetPositionAndRotation(followPosition, nextRotation);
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
        followVelocity = Vector3.zero;
    }
}
