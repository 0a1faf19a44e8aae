/*
 * Switches the scene camera between an animated intro and following the player. Setup aims
 * CameraFollowLookAt at the player and moves listening from GameManager's ControllerAudioListener
 * to this camera, and End moves it back. PlayIntro hands the camera to the Animator, and the
 * scene's introFinished event, subscribed in Start, hands it back to the follow script.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraController : MonoBehaviour
{
    [SerializeField] private CameraFollowLookAt cameraFollowLookAt;
    [SerializeField] private BlurOptimized blur;
    [SerializeField] private Animator cameraAnimator;
    [SerializeField] private AudioListener audioListener;
    [SerializeField] private string introState = "introCam_path";

    public BlurOptimized Blur => blur;

    private void OnValidate()
    {
        if (null == audioListener)
        {
            audioListener = GetComponent<AudioListener>();
        }
    }

    /// <summary>
    /// Listening stays off until Setup, so only one AudioListener is active.
    /// </summary>
    private void Awake()
    {
        audioListener.enabled = false;
    }

    private void Start()
    {
        blur.enabled = false;
        cameraAnimator.enabled = false;

        ObleDor.Core.Data.Singleton<GameScene>.Instance.EventManager.AddListener(RunEventList.IntroFinished, OnIntroFinished);
    }

    public void Setup(PlayerEntity playerEntity)
    {
        // Uses the player's FollowTransform, falling back to CachedTransform when it is null.
        cameraFollowLookAt.target = null != playerEntity.FollowTransform ? playerEntity.FollowTransform : playerEntity.CachedTransform;
        cameraFollowLookAt.Reset();

        ObleDor.Core.Data.Singleton<GameManager>.Instance.ControllerAudioListener.enabled = false;
        this.audioListener.enabled = true;
    }

    public void End()
    {
        this.audioListener.enabled = false;
        ObleDor.Core.Data.Singleton<GameManager>.Instance.ControllerAudioListener.enabled = true;
    }

    public void PlayIntro()
    {
        this.cameraAnimator.enabled = true;
        this.cameraFollowLookAt.enabled = false;

        this.cameraAnimator.Rebind();
        // Rebind resets the animated properties, and layer -1 with normalized time 0 restarts the
        // intro state from its beginning.
        this.cameraAnimator.Play(introState, -1, 0f);
    }

    private void OnIntroFinished()
    {
        this.cameraAnimator.enabled = false;
        this.cameraFollowLookAt.enabled = true;
        this.cameraFollowLookAt.Reset();
    }
}
