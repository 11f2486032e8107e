/*
 * Clears isJabbing at the end of the left jab state and increments jabCount on exit.
 */
using UnityEngine;

public class DisableLeftJab : StateMachineBehaviour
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
        int curJabCount = animator.GetInteger("jabCount");
        curJabCount++;
        // Counts the jab for the animator. DisableRightJab resets this count to zero.
        animator.SetInteger("jabCount", curJabCount);
    }
}
