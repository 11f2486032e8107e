/*
 * Moves the character from the horizontal and vertical input axes. Update reads input and handles
 * blocking, and FixedUpdate applies movement only when there is input and CanMove is true.
 * Blocking and the syringe item both change movementSpeed, and both restore it from the shared
 * oldMovementSpeed. The looking direction it keeps is read by CharacterFighting to aim attacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(CharacterFighting))]
[RequireComponent(typeof(CharacterHealth))]
[RequireComponent(typeof(CharacterInventory))]
[RequireComponent(typeof(Animator))]
public class CharacterMovement : MonoBehaviour
{
    

    // Input parameter
    [Header("Input")]
    [SerializeField] private float inputX;
    [Header("Input")]
    [SerializeField] private float inputZ;
    [SerializeField] private bool isMoving;

    private Rigidbody rb;

    [Header("Movement Settings")]
    [SerializeField] private float movementSpeed = 5f;
    [Header("Movement Settings")]
    [SerializeField] private float movementSmooth = 0.2f;
    [Header("Movement Settings")]
    [SerializeField] private float rotateSmooth = 0.2f;
    [SerializeField] private Vector3 curVelocity;
    [Header("Movement Settings")]
    [SerializeField] private float maxMovementSpeed = 8f;

    public float MovementSpeed {

        get { return movementSpeed; }
        set { movementSpeed = value; }
    }


    // Can the Character move
    [SerializeField] private bool canMove = true;

    public bool CanMove {

        get { return canMove; }
        set { canMove = value; }
    }

    [Header("Looking Direction")]
    [SerializeField] public Directions lookingDirection = Directions.Right;

    public enum Directions {
        Forward,
        Backwards,
        Left,
        Right
    }



    [Header("Block")]
    [SerializeField] private KeyCode blockKey = KeyCode.H;
    [SerializeField] private float blockMoveSpeed = 5f;


    [Header("Syringe Item Settings")]
    [SerializeField] private float syringeCurrentTime;


    /// <summary>
    /// CharacterFighting reads this to refuse jabs and punch charging while blocking.
    /// </summary>
    [SerializeField] private bool isBlocking = false;
    [SerializeField] private float oldMovementSpeed;

    private Animator animator;



    public bool IsBlocking {

        get { return isBlocking; }
        set { isBlocking = value; }
    }

    // Start is called before the first frame update
    void Start()
    {

        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        
    }

    private void FixedUpdate()
    {
        // With no input there is no move or turn, so the last rotation and looking direction stay
        // as they are.
        if (inputX == 0 && inputZ == 0) return;
        if (canMove == true)
        {
            CharacterWalking();
            CharacterDirection();
        }
    }

    // Update is called once per frame
    void Update()
    {
        inputX = Input.GetAxis("Horizontal");
        inputZ = Input.GetAxis("Vertical");

        if(inputX == 0 && inputZ == 0)
        {
            isMoving = false;
            animator.SetBool("isMoving", false);
        }

        if(Input.GetKey(blockKey))
        {
            isBlocking = true;

            CharacterBlock();
        }
        if(Input.GetKeyUp(blockKey))
        {
            
            if(isBlocking){
                isBlocking = false;
                animator.SetBool("isBlocking", false);
                movementSpeed = oldMovementSpeed;
            }
        }

    }

    private void CharacterWalking()
    {
        isMoving = true;
        animator.SetBool("isMoving", true);
        // Create a movement vector
        Vector3 direction = new Vector3(inputX, 0, inputZ);
        // This turns the model a quarter turn from the move direction. For example, input (1, 0)
        // looks along (0, 0, -1).
        Vector3 rotateDirection = new Vector3(inputZ, 0, -inputX);

        //Pass the inputs to the Animator Variables to start the Blend Animation
        animator.SetFloat("movementX", inputX );
        animator.SetFloat("movementZ", inputZ );


        // Rotate Character
        transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(rotateDirection), rotateSmooth);


        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so each step moves speed
        // × timestep along the input vector.
        rb.MovePosition(transform.position + direction * movementSpeed * Time.deltaTime);
    }

    /// <summary>
    /// The vertical input wins over the horizontal one. Holding right and up gives Forward.
    /// </summary>
    private void CharacterDirection() {



        if (inputX > 0)
        {
            lookingDirection = Directions.Right;
        } else if(inputX < 0) {
            lookingDirection = Directions.Left;
        } 

        if (inputZ > 0) {
            lookingDirection = Directions.Forward;
            return;
        }

        if (inputZ < 0)
        {
            lookingDirection = Directions.Backwards;
        }
        

    }

    private void CharacterBlock()
    {
        // The speed is saved only on the first blocking frame, while the animator flag is still
        // false. That way, key-up restores the pre-block speed and not blockMoveSpeed.
        if (!animator.GetBool("isBlocking")) {
            oldMovementSpeed = movementSpeed;
        }
        movementSpeed = blockMoveSpeed;
        animator.SetBool("isBlocking", true);

    }

   /// <summary>
   /// The speed is saved only when no syringe effect is running, and repeated doses stack up to
   /// maxMovementSpeed. For example, 5 + 4 with a max of 8 gives 8. The timer is reset and the
   /// countdown is restarted by its string name.
   /// </summary>
   public void CharacterSyringeEffect(float syringeTime, float syringeSpeed)
    {
        if (syringeCurrentTime <= 0.0f)
        {
            oldMovementSpeed = movementSpeed;
        }

        if (movementSpeed + syringeSpeed > maxMovementSpeed)
        {
            movementSpeed = maxMovementSpeed;
        }
        else
        {
            movementSpeed += syringeSpeed;
        }

        syringeCurrentTime = syringeTime;

        StopCoroutine("EndSyringeEffect");
        StartCoroutine("EndSyringeEffect");


    }

    /// <summary>
    /// Counts down in 1-second steps, so a time of 3.5 takes four waits, and then restores the
    /// saved speed.
    /// </summary>
    IEnumerator EndSyringeEffect()
    {
        while (syringeCurrentTime > 0.0f) {

            Debug.Log("SyringeTime " + syringeCurrentTime);
            yield return new WaitForSeconds(1f);
            syringeCurrentTime -= 1;
        }

        movementSpeed = oldMovementSpeed;

    }
}
