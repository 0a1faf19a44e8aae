/*
 * Tells the game scene the intro is finished when the Animator enters this behaviour's state.
 */
using UnityEngine;
using ObleDor.Core.Data;

public class IntroAnimationState : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Singleton<GameScene>.Instance.IntroFinished();
    }
}
