/*
 * Plays three emote animations (dab, clap, cheer) while their keys are held and freezes the
 * character during each. Update watches the configured keys. A press sets the matching Animator
 * bool and calls animationButtonDown, which raises IsPlayingAnimation and turns off
 * CharacterMovement.CanMove and CharacterFighting.CanAttack. A release clears the bool and calls
 * animationButtonUp to restore all three. The sibling components are looked up once in Start, so
 * the Animator, CharacterMovement and CharacterFighting must sit on the same GameObject.
 */
using UnityEngine;

public class CharacterAnimations : MonoBehaviour
{
    private Animator animator;

    [SerializeField] private KeyCode dabKey = KeyCode.J;
    [SerializeField] private KeyCode clapKey = KeyCode.K;
    [SerializeField] private KeyCode cheeringKey = KeyCode.L;

    [SerializeField] private bool isPlayingAnimation = false;
    public bool IsPlayingAnimation {

        get { return isPlayingAnimation; }
        set { isPlayingAnimation = value; }
    }

    private CharacterMovement characterMovement;
    private CharacterFighting characterFighting;


    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        characterMovement = GetComponent<CharacterMovement>();
        characterFighting = GetComponent<CharacterFighting>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(dabKey))
        {
            animator.SetBool("isDabbing", true);
            animationButtonDown();
        }


        if (Input.GetKeyUp(dabKey))
        {
            // The lock is only undone if this emote's bool is still set, so a key-up without a
            // matching press leaves movement and attacking unchanged.
            if(animator.GetBool("isDabbing") == true) { 
                animator.SetBool("isDabbing", false);
                animationButtonUp();
            }
        }

        if (Input.GetKeyDown(clapKey))
        {
            animator.SetBool("isClapping", true);
            animationButtonDown();
        }


        if (Input.GetKeyUp(clapKey))
        {
            if(animator.GetBool("isClapping") == true) { 
                animator.SetBool("isClapping", false);
                animationButtonUp();
            }
        }

        if(Input.GetKeyDown(cheeringKey))
        {
            animator.SetBool("isCheering", true);
            animationButtonDown();

        }

        if (Input.GetKeyUp(cheeringKey))
        {
            if (animator.GetBool("isCheering") == true)
            {
                animator.SetBool("isCheering", false);
                animationButtonUp();
            }
        }


    }

    private void animationButtonDown() {

        // Writes the backing field directly; the public IsPlayingAnimation property exposes the
        // same value.
        isPlayingAnimation = true;
        characterMovement.CanMove = false;
        characterFighting.CanAttack = false;
    }

    private void animationButtonUp() {
        isPlayingAnimation = false;
        characterMovement.CanMove = true;
        characterFighting.CanAttack = true;
    }

}
