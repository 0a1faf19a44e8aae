/*
 * Animator state hook whose inspector flags choose which LoadingScreen steps to signal when a
 * state is entered.
 */
using UnityEngine;

public class LoadScreenAnimBehaviour : StateMachineBehaviour
{
    [SerializeField]
    private bool isFadeInFinished;
    [SerializeField]
    private bool isFadeOutStart;
    [SerializeField]
    private bool isFadeOutFinished;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Call base method
        base.OnStateEnter(animator, stateInfo, layerIndex);

        LoadingScreen loadingScreen = animator.gameObject.GetComponent<LoadingScreen>();
        // Nothing happens unless a LoadingScreen sits on the animator's own GameObject. If several
        // flags are set, they run in the order fade-in complete, fade-out start, close.
        if(null != loadingScreen)
        {
            if (isFadeInFinished)
            {
                loadingScreen.OnFadeInComplete();
            }
            if (isFadeOutStart)
            {
                loadingScreen.OnFadeOutStart();
            }
            if (isFadeOutFinished)
            {
                loadingScreen.Close();
            }
        }
    }
}
