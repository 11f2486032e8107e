/*
 * Drives a melee opponent that walks toward the object tagged Player and, once within minDist,
 * fights with a randomly chosen block, jab or punch. Update picks the action: while the enemy
 * stands and canAttack is set, it raises one of the isBlocking, isAttacking or isPunching flags
 * and restarts the timer. FixedUpdate consumes those flags in range, starting an animation and a
 * delayed coroutine that raycasts from raycastObj and damages the player's CharacterHealth. It
 * then clears canAttack until attackCooldown seconds pass again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static UnityEngine.Random;

public class EnemyAI : MonoBehaviour
{
    
    

    [Header("Looking Direction")]
    public Directions lookingDirection = Directions.Left;

    public enum Directions
    {
        Forward,
        Backwards,
        Left,
        Right
    }
    //movement
    bool isMoving;
    /// <summary>
    /// Gates the choice of a new action; it is cleared on each physics step spent in range and set
    /// again by Update after the cooldown.
    /// </summary>
    [SerializeField] bool canAttack = true; 
    [SerializeField] bool isAttacking; // Enemy in place
    public bool isBlocking;
    [SerializeField] bool isPunching;
    //punch
    [SerializeField] float neededLoadTime = 10f;
    [SerializeField] bool loadPunch;
    [SerializeField] float punchLoadTime;

    //reference
    [SerializeField] GameObject player;
    [SerializeField] Rigidbody rb;
    //Attack
    [SerializeField] int attackDmg = 20;
    [SerializeField] float attackCooldown = 20f;
   
    [SerializeField] Vector3 curVelocity;


    //distances
    [SerializeField] float minDist = 5f;

    [SerializeField] float MoveSpeed = 5f;
    [SerializeField] float movementSmooth = 0.005f;
    [SerializeField] int punchDamage = 40;
    [SerializeField] float attackMaxDistance = 5f;
    [SerializeField] float spherecastRadius = 5f;
    [SerializeField] LayerMask playerLayer;
    [SerializeField] GameObject raycastObj;
    //attack cooldown
    [SerializeField] float oldAttackTime;
    [SerializeField] float curAttackTime;

    int randomaktion;
    Animator animator;

    //sound 
    [SerializeField] AudioClip punch;
    [SerializeField] AudioClip jab;
    AudioSource source;
    
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
    }

    private void FixedUpdate()
    {
        // Fills the player reference by tag on the first physics step if the Inspector left it
        // empty.
        if (player == null) {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        //If distance to the player is greater then minDistance
        if (Vector3.Distance(transform.position, player.transform.position) >= minDist)
        {
            transform.LookAt(player.transform);
            isMoving = true;
            
            Vector3 newVelocity = transform.forward * MoveSpeed;

            // SmoothDamp eases velocity toward full speed along the facing direction, with
            // curVelocity carrying its rate between calls and movementSmooth roughly the seconds
            // taken.
            rb.velocity = Vector3.SmoothDamp(rb.velocity, newVelocity, ref curVelocity, movementSmooth);

            // Turning 90 degrees after LookAt leaves -transform.right pointing at the player, the
            // axis both attack rays use; the velocity above was taken before this turn.
            transform.Rotate(0, 90, 0);
            animator.SetBool("isMoving",true);
            return;
        }

        if(Vector3.Distance(transform.position, player.transform.position) <= minDist)
        {
            
            isMoving = false;
            animator.SetBool("isMoving", false);
            // A jab or punch drops the guard first, so blocking lasts until the next offensive
            // action is picked.
            if (isAttacking == true)
            {
                animator.SetBool("isBlocking", false);
                isBlocking = false;
                Attack();
                isAttacking = false;
            }
            if(isPunching == true)
            {
                animator.SetBool("isBlocking", false);
                isBlocking = false;
                Punch();
                isPunching = false;
            }
            
            if (isBlocking)
            {
                Block();
            }
            // Because this runs on every step in range, Update cannot pick again until
            // curAttackTime exceeds attackCooldown.
            canAttack = false;
            
            

        }
    }
        // Update is called once per frame
        void Update()
    {
        curAttackTime += Time.deltaTime;
        if(isMoving != true && canAttack == true)
        {
            // The integer Range excludes its maximum, giving 1, 2 or 3 with equal odds: block, jab
            // or punch.
            randomaktion = Random.Range(1, 4);
            if(randomaktion == 1)
            {
                isBlocking = true;
            }
            if (randomaktion == 2)

            {
                isAttacking = true;
            }
            if (randomaktion == 3)
            {
                isPunching = true;
            }



            curAttackTime = 0;
        }
        
        // With the default cooldown of 20, a new action becomes possible 20 seconds after the last
        // one was chosen.
        if(curAttackTime > attackCooldown)
        {
            canAttack = true;
        } 



    }

    private void Punch()
    {
        animator.SetBool("isPunchingAI", true);
        // Damage is resolved 1.2 seconds later in WaitForPunch, while the jab below waits only 0.2
        // seconds.
        StartCoroutine(WaitForPunch(1.2f));
    }
    private void Attack()
    {
        animator.SetBool("isJabbing", true);
        StartCoroutine(WaitForJab(0.2f));
    }
    private void Block()
    {
        animator.SetBool("isBlocking", true);
    }
    private void OnDrawGizmos()
    {
        Gizmos.DrawLine(raycastObj.transform.position, raycastObj.transform.position + (Vector3.left * 4));
        
    }
    IEnumerator WaitForPunch(float time)
    {
        yield return new WaitForSeconds(time);
        Ray ray = new Ray(raycastObj.transform.position, -transform.right);
        Debug.DrawRay(ray.origin, ray.direction * (attackMaxDistance), Color.yellow, 1000f);

        RaycastHit hit;

        // Only colliders on playerLayer within attackMaxDistance can be hit, and the hit must also
        // carry the Player tag.
        if (Physics.Raycast(ray.origin, ray.direction, out hit, attackMaxDistance, playerLayer))
        {
            if (hit.collider.tag == "Player")
            {
                Debug.Log(hit.collider, hit.collider);
                source.clip = punch;
                source.Play();
                Debug.DrawRay(ray.origin, ray.direction);

                CharacterHealth hp = hit.collider.GetComponent<CharacterHealth>();
                // A blocked punch still hurts: with the default 40, integer division gives 40 / 2
                // = 20.
                if (player.GetComponent<CharacterMovement>().IsBlocking == true)
                {
                    hp.inflictDamage(punchDamage / 2);
                }
                else
                {
                    hp.inflictDamage(punchDamage);
                }
            }
            
        }
    }
    IEnumerator WaitForJab(float time)
    {
        yield return new WaitForSeconds(time);
        Ray ray = new Ray(raycastObj.transform.position, -transform.right);
        Debug.DrawRay(ray.origin, ray.direction * (attackMaxDistance), Color.yellow, 1000f);

        RaycastHit hit;

        if (Physics.Raycast(ray.origin, ray.direction, out hit, attackMaxDistance, playerLayer))
        {
            if (hit.collider.tag == "Player")
            {
                Debug.Log(hit.collider, hit.collider);
                source.clip = jab;
                source.Play();
                Debug.DrawRay(ray.origin, ray.direction);

                CharacterHealth hp = hit.collider.GetComponent<CharacterHealth>();
                // Unlike the punch, a jab does nothing to a blocking player and otherwise deals
                // attackDmg, 20 by default.
                if (player.GetComponent<CharacterMovement>().IsBlocking == false)
                {
                    hp.inflictDamage(attackDmg);
                }
                
            }

        }
    }
}
