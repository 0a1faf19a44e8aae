/*
 * Pause overlay shown during a run. Open replays the entry animation, plays a sound and blends the
 * audio mixer snapshots toward Pause over half a second. Close reverses the blend, sets the exit
 * animator bool and deactivates the panel after endStateDelay. The closed flag makes repeated
 * Close calls do nothing until the next Open. Opening settings hides the panel without touching
 * closed or the audio, and the settings close callback reopens it.
 */
using UnityEngine;
using UnityEngine.Audio;
using ObleDor.Audio;
using ObleDor.Math;
using ObleDor.Core.Data;

public class PauseMenu : MonoBehaviour
{
    #region Serialized Fields

    [SerializeField]
    private CanvasGroupFade fadeIn;
    [SerializeField]
    private CanvasGroupFade fadeOut;
    [SerializeField]
    private GameObject initialSelected;
    [SerializeField]
    private AudioAsset openSfx;
    [SerializeField]
    private AudioAsset closeSfx;
    [Header("Animator")]
    [SerializeField]
    private Animator targetAnimator;
    [SerializeField]
    private string endStateBool = "ExitEndPanel";
    [SerializeField]
    private float endStateDelay = 0.5f;
    [SerializeField]
    private string initialState = "Enter";

    #endregion Serialized Fields

    #region Fields

    private bool closed;

    #endregion Fields

    #region Private

    private void Update()
    {
        // Both the pause and cancel buttons resume through GameScene rather than closing the panel
        // directly.
        if (Input.GetButtonDown("Pause") || Input.GetButtonDown("Cancel"))
        {
            GameScene.Instance.ResumeGame();
        }
    }

    public void Open()
    {
        Reopen();
        AudioManager.PlayAudio(openSfx);

        SetAudio(true, 0.5f);
        closed = false;
    }

    private void Reopen()
    {
        gameObject.SetActive(true);
        if (null != fadeIn)
        {
            fadeIn.FadeIn(null);
        }

        UIUtil.SetInitialSelection(initialSelected);
        // Rebind resets the animator before the entry state plays, so the panel animates in from
        // initialState each time.
        targetAnimator.Rebind();
        targetAnimator.Play(initialState);
    }
    
    private void SetAudio(bool paused, float time)
    {
        AudioSnapshotHandler handler = AudioManager.Instance.SnapshotHandler;
        handler.Prep();
        // Pausing gives Pause weight 1 and Default 0; resuming swaps them, blended with a quad
        // ease-out.
        handler.PrepSnapshotWeight("Pause", paused ? 1 : 0);
        handler.PrepSnapshotWeight("Default", paused ? 0 : 1);
        handler.Transition(time, EaseType.QuadOut);
    }

    public void Close()
    {
        if (closed)
        {
            return;
        }

        targetAnimator.SetBool(endStateBool, true);
        if (null != fadeOut)
        {
            fadeOut.FadeOut(null);
        }
        // Deactivation waits endStateDelay so the exit animation can play.
        StartCoroutine(_DelayClose());

        AudioManager.PlayAudio(closeSfx);
        SetAudio(false, 0.5f);

        closed = true;
    }

    private System.Collections.IEnumerator _DelayClose()
    {
        yield return new WaitForSeconds(endStateDelay);
        Reclose();
    }

    private void Reclose()
    {
        gameObject.SetActive(false);
    }

    public void OnResumeClicked()
    {
        GameScene.Instance.ResumeGame();
    }

    public void OnQuitClicked()
    {
        GameScene.Instance.ReturnToMenu(true);
    }

    public void OnSettingsClicked()
    {
        // Hides without the exit animation, sound or audio blend, so the audio stays in the paused
        // mix while settings are open.
        Reclose();
        GameScene.Instance.OpenSettings(CloseSettings);
    }

    private void CloseSettings()
    {
        GameScene.Instance.CloseSettings();
        // Returns through Reopen, not Open, so no open sound plays and closed is left as it was.
        Reopen();
    }

    #endregion Private
}
