/*
 * Animator state behaviour with no logic of its own; it only marks a state.
 */
using UnityEngine;

public class OwlFlyAttackAnimState : StateMachineBehaviour
{
}
