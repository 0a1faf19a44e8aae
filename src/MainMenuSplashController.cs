/*
 * Plays the opening splash once per application run; a static flag stops later Start calls from
 * replaying it, and the editor can skip it. PlaySplash shows a loading overlay for one frame,
 * snaps the curtain, camera and UI panel animators into their splash bool, sets the same bool on
 * the player's animator once a player entity exists, and starts the audio. It then turns each
 * piece off in turn as one shared timer passes each configured time.
 */
using UnityEngine;
using System.Collections;

public class MainMenuSplashController : MonoBehaviour
{
    [SerializeField] private GameObject loadingOverlay = null;
    [SerializeField] private Animator cameraAnimator = null;
    [SerializeField] private Animator curtainAnimator = null;
    [SerializeField] private Animator[] uiPanelAnimators = null;
    [SerializeField] private string animatorKey = null;
    
    [SerializeField] private PlayerManager playerManager = null;
    [SerializeField] private ObleDor.Audio.AudioAsset soundEffects = null;
    
    [Header("Timing")]
    [SerializeField] private float curtainDisableTime = 0;
    [SerializeField] private float squirrelDisableTime = 1;
    [SerializeField] private float cameraDisableTime = 0;
    [SerializeField] private float uiDisableTime = 0;
    
    [SerializeField] private float audioDelay = 0;

    [Header("Editor"), SerializeField] private bool disableInEditor = false;

    /// <summary>
    /// Static, so it keeps its value for the rest of the run and only the first Start plays the
    /// splash.
    /// </summary>
    private static bool showedSplash = false;
    private float timer;
    
    void Start()
    {
        if (!showedSplash)
        {
            showedSplash = true;
            
            // The flag is set before this check, so a splash skipped in the editor also counts as
            // shown.
            if (!Application.isEditor || !disableInEditor)
            {
                StartCoroutine(PlaySplash());
            }
        }
    }

    private IEnumerator PlaySplash()
    {
        timer = 0;

        loadingOverlay.SetActive(true);

        yield return null;

        loadingOverlay.SetActive(false);

        // Update(0) makes each animator evaluate the new bool this frame instead of on its next
        // update.
        SetBoolImmediate(curtainAnimator, animatorKey, true);
        SetBoolImmediate(cameraAnimator, animatorKey, true);
        for(int i = 0; i < uiPanelAnimators.Length; ++i)
        {
            SetBoolImmediate(uiPanelAnimators[i], animatorKey, true);
        }

        // Runs as a separate coroutine because the player entity may not exist yet; it polls each
        // frame until it does.
        StartCoroutine(SetPlayerState(true));

        ObleDor.Audio.AudioManager.PlayAudio(soundEffects, audioDelay);

        yield return null;
        yield return StartCoroutine(WaitForTimer(curtainDisableTime));
        
        curtainAnimator.SetBool(animatorKey, false);
        
        yield return StartCoroutine(WaitForTimer(squirrelDisableTime));
        
        StartCoroutine(SetPlayerState(false));
        
        yield return StartCoroutine(WaitForTimer(cameraDisableTime));

        cameraAnimator.SetBool(animatorKey, false);
        
        yield return StartCoroutine(WaitForTimer(uiDisableTime));

        for(int i = 0; i < uiPanelAnimators.Length; ++i)
        {
            uiPanelAnimators[i].SetBool(animatorKey, false);
        }
    }

    private IEnumerator SetPlayerState(bool splashEnabled)
    {
        while(null == playerManager.PlayerEntity)
        {
            yield return null;
        }
        playerManager.PlayerEntity.TargetAnimator.SetBool(animatorKey, splashEnabled);
    }
    
    /// <summary>
    /// Returns at once when the timer has already reached the target.
    /// </summary>
    private IEnumerator WaitForTimer(float targetTime)
    {
        while(timer < targetTime)
        {
            timer += Time.deltaTime;

            yield return null;
        }
    }

    private void SetBoolImmediate(Animator animator, string key, bool value)
    {
        animator.SetBool(key, value);
        animator.Update(0);
    }
}
