/*
 * Widens the camera's field of view by expandAmount only while culling and restores it before
 * rendering, so objects just off-screen are kept. For example, a 60° camera culls at 80° but still
 * renders at 60°.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ExpandCullingFOV : MonoBehaviour
{
	[SerializeField] private float expandAmount = 20f;
	
	private Camera cachedCamera;
	private float cachedFov;

	private void Awake()
	{
		this.cachedCamera = GetComponent<Camera>();
		this.cachedFov = this.cachedCamera.fieldOfView;
	}

	private void OnPreCull()
	{
		this.cachedFov = this.cachedCamera.fieldOfView;
		this.cachedCamera.fieldOfView += this.expandAmount;
	}

	private void OnPreRender()
	{
		this.cachedCamera.fieldOfView = cachedFov;
	}
}
