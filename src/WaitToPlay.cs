/*
 * Animator state behaviour that starts the game once, as soon as the state's normalized playback
 * time passes a set fraction of its length.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class WaitToPlay : StateMachineBehaviour
{
    private bool triggered = false;

    [Range(0f, 1f)]
    [SerializeField]
    private float startLoadTime = 0.75f;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The flag is reset on every entry, so each new entry into the state can start the game
        // again.
        triggered = false;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Example: at 0.75 it fires on the first update past three quarters of the state; the flag
        // stops later loops from firing again.
        if (!triggered && stateInfo.normalizedTime > startLoadTime)
        {
            Singleton<GameManager>.Instance.PlayGame();
            triggered = true;
        }
    }
}
