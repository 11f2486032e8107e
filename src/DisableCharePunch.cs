/*
 * Clears both punch flags once the animation state is within its last half second.
 */
using UnityEngine;

public class DisableCharePunch : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // For a 2-second state, the flags clear from 1.5 seconds onward.
        if (stateInfo.normalizedTime * stateInfo.length >= stateInfo.length - 0.5f)
        {
            animator.SetBool("isPunching", false);
            animator.SetBool("isLoadingPunch", false);
        }
    }
}
