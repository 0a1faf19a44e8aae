/*
 * Animator state behaviour: when its state exits, it tells a MissionDisplay on the same GameObject
 * that the animation finished, which deactivates that display.
 */
using UnityEngine;

public class MissionAnimEnded : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        MissionDisplay display = animator.GetComponent<MissionDisplay>();
        
        if (null != display)
        {
            display.OnFinishedAnim();
        }
    }
}
