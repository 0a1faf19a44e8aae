/*
 * Drives a loading overlay. Open plays the intro animation, and animation states call
 * OnFadeInComplete, OnFadeOutStart and Close through LoadScreenAnimBehaviour. After the fade-in,
 * Update waits at least minTime and until every registered LoadCheck returns true, then Finish
 * triggers the exit animation. Close hides the screen, runs onFinished and clears it along with
 * the checks, so both must be supplied again for the next load.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    [Header("Animation")]
    [SerializeField]
    private Animator animator;

    public Action onFinished;
    public Action onFadeInComplete;
    public Action onFadeOutStart;
    private LoadCheck checkForLoaded;
    [SerializeField]
    private float minTime = 1.0f;
    [SerializeField]
    private string transitionOutTrigger = "end";
    [SerializeField]
    private string initialState = "SceneView";

    #region Private

    private float time = 0f;
    /// <summary>
    /// Set by Finish so the exit trigger fires only once per Open.
    /// </summary>
    private bool finished = false;

    /// <summary>
    /// Blocks Update until the fade-in state reports completion.
    /// </summary>
    private bool fadingIn = false;

    #endregion Private

    #region Public Functions

    public float MinTime
    {
        get { return minTime; }
    }

    public LoadCheck CheckForLoaded
    {
        get { return checkForLoaded; }
    }

    public void Open(LoadCheck checkForLoaded, Action onFadeInComplete = null, Action onFadeOutStart = null)
    {
        finished = false;
        fadingIn = true;

        gameObject.SetActive(true);

        this.checkForLoaded = checkForLoaded;
        this.onFadeInComplete = onFadeInComplete;
        this.onFadeOutStart = onFadeOutStart;

        gameObject.SetActive(true);

        // Rebind resets the animator so each Open restarts from initialState.
        animator.Rebind();
        animator.Play(initialState);
    }

    public void Close()
    {
        gameObject.SetActive(false);

        if (null != onFinished)
        {
            onFinished();
        }

        onFinished = null;
        checkForLoaded = null;
    }

    private void Update()
    {
        // For example, with minTime 1 and the fade-in ending at 5 s, the checks begin at 6 s.
        if (Time.time < time || finished || fadingIn)
        {
            return;
        }

        if (null == checkForLoaded)
        {
            Finish();
            return;
        }

        // Each delegate is called separately because invoking a multicast delegate returns only
        // the last one's result. The first false defers finishing to a later frame.
        Delegate[] delegates = checkForLoaded.GetInvocationList();
        foreach(LoadCheck check in delegates)
        {
            if (false == check())
            {
                return;
            }
        }

        Finish();
        return;
    }

    public void Finish()
    {
        finished = true;
        animator.SetTrigger(transitionOutTrigger);
    }

    public void OnFadeInComplete()
    {
        fadingIn = false;
        if (null != onFadeInComplete)
        {
            onFadeInComplete();
            onFadeInComplete = null;
        }
        // The minimum display time counts from the end of the fade-in, not from Open.
        time = Time.time + minTime;
    }

    public void OnFadeOutStart()
    {
        if (null != onFadeOutStart)
        {
            onFadeOutStart();
            onFadeOutStart = null;
        }
    }

    #endregion Public Functions

    public delegate bool LoadCheck();
}
