/*
 * Clears isJabbing at the end of the right jab state and resets jabCount to zero on exit.
 */
using UnityEngine;

public class DisableRightJab : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime * stateInfo.length >= stateInfo.length)
        {
            animator.SetBool("isJabbing", false);
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("jabCount", 0);
    }
    
}
