/*
 * Turns the Google VR view on and off, and keeps the VR viewer on the transform that the current
 * scene names as its view (Target).
 */
using UnityEngine;

public class VRManager : MonoBehaviour
{
    private Transform target;

    public Transform Target
    {
        get { return target; }
        set
        {
            target = value;
            Follow();
        }
    }

    public void ToggleVRMode()
    {
        GvrViewer.Instance.VRModeEnabled = !GvrViewer.Instance.VRModeEnabled;
        Debug.Log("VR mode: " + GvrViewer.Instance.VRModeEnabled);
        Follow();
    }

    void LateUpdate()
    {
        Follow();
    }

    private void Follow()
    {
        if (GvrViewer.Exists && null != target)
        {
            GvrViewer.Instance.transform.SetPositionAndRotation(target.position, target.rotation);
        }
    }
}
