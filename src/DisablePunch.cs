/*
 * Clears isPunchingAI once the state is within its last half second.
 */
using UnityEngine;

public class DisablePunch : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime * stateInfo.length >= stateInfo.length - 0.5f)
        {
            animator.SetBool("isPunchingAI", false);
        }
    }
}
