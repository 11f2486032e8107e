/*
 * Runs the player's melee combat: a jab, a punch charged by holding a key, and attacks made
 * through an equipped item. Update reads input, checks the cooldown and sets the isAttacking or
 * isPunching flags. FixedUpdate then runs doAttack or doPunch, and each of these casts a ray along
 * the looking direction taken from CharacterMovement. Hits on enemies deal damage through
 * CharacterHealth, and the amount drops when the enemy's EnemyAI reports blocking. The class locks
 * and unlocks movement through CharacterMovement.CanMove while an attack runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CharacterMovement))]
public class CharacterFighting : MonoBehaviour
{

    // Jab
    [Header("Attack")]
    [SerializeField] private KeyCode attackKey = KeyCode.Space;
    [SerializeField] private int attackDmg = 20;
    /// <summary>
    /// Seconds that must pass after a jab or item attack starts before the attack key is accepted
    /// again.
    /// </summary>
    [SerializeField] private float attackCooldown = 4f;
    [SerializeField] private bool canAttack = true;
    [SerializeField] private float attackMaxDistance = 5f;
    [SerializeField] private bool isAttacking;

    [SerializeField] private bool isPunching;

    // Punch
    [Header("Punch")]
    [SerializeField]  private KeyCode punchKey = KeyCode.F;
    /// <summary>
    /// Seconds the punch key must be held before the punch fires.
    /// </summary>
    [SerializeField] private float neededLoadTime = 10f;
    [SerializeField] private bool loadPunch;
    [SerializeField] private float punchLoadTime;
    [SerializeField] private int punchDamage = 40;

    [Header("Other")]
    [SerializeField] private LayerMask enemyLayer;
    [SerializeField] private GameObject raycastObj;
    
    private CharacterMovement characterMovement;
    private CharacterInventory characterInventory;
    private Animator animator;

    // Attack cooldown
    [SerializeField] private float oldAttackTime;
    /// <summary>
    /// Accumulates time every frame. A jab is allowed once it reaches oldAttackTime +
    /// attackCooldown. For example, an attack at 10 with a cooldown of 4 allows the next one at 14.
    /// </summary>
    [SerializeField] private float curAttackTime;

    // Sound 
    [Header("Sound")]
    [SerializeField] private AudioClip punchSound;
    [SerializeField] private AudioClip jabSound;
    private AudioSource audioSource;

    /// <summary>
    /// Set to false by CharacterHealth when the player dies, which blocks both attack starts and
    /// punch charging.
    /// </summary>
    public bool CanAttack {
        get { return canAttack; }
        set { canAttack = value; }
    }

    // Start is called before the first frame update
    void Start()
    {
        characterMovement = GetComponent<CharacterMovement>();
        characterInventory = GetComponent<CharacterInventory>();
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();

    }

    /// <summary>
    /// Physics rays run here rather than in Update, so Update only raises flags and each action
    /// then runs once on the next physics step.
    /// </summary>
    private void FixedUpdate()
    {
        if (isAttacking )
        {
            doAttack();
        }

        if (isPunching) {
            doPunch();
        }
 
    }
    // Update is called once per frame
    void Update()
    {
        curAttackTime += Time.deltaTime;
        // The jab is refused while blocking or while the cooldown since the last doAttack has not
        // elapsed.
        if (Input.GetKeyDown(attackKey) && canAttack == true && characterMovement.IsBlocking == false && curAttackTime >= oldAttackTime + attackCooldown)
        {
            isAttacking = true;
            
        }

        // Charging only starts on the key-down frame, so a key already held when CanAttack turns
        // true does not charge.
        if (Input.GetKeyDown(punchKey) && canAttack == true)
        {
            loadPunch = true;
        }

        // loading the punch
        if (Input.GetKey(punchKey) && loadPunch == true && characterMovement.IsBlocking == false)
        {
            animator.SetBool("isLoadingPunch", true);


            characterMovement.CanMove = false;
            punchLoadTime += Time.deltaTime;
            if (punchLoadTime >= neededLoadTime)
            {
                // Do punch
                Debug.Log("Punch fully loaded!");
                punchLoadTime = 0;
                loadPunch = false;
                isPunching = true;
            }
        }
        //Cancel the charged attack
        if (Input.GetKeyUp(punchKey))
        {
            // Releasing the key after a full load leaves everything alone so the queued punch can
            // still fire. An early release undoes the charge state and gives movement back.
            if (punchLoadTime >= neededLoadTime)
            {

            }
            else
            {
                animator.SetBool("isLoadingPunch", false);
                characterMovement.CanMove = true;
                punchLoadTime = 0;
                loadPunch = false;
                isPunching = false;
            }
        }
    }

    /// <summary>
    /// Damage is halved against a blocking enemy, so with the default 40 the punch deals 20. The
    /// "isPunching" animator flag is cleared by the DisableCharePunch state behaviour, not by this
    /// method.
    /// </summary>
    private void doPunch() {

        animator.SetBool("isPunching", true);

        Ray ray = new Ray(raycastObj.transform.position, getFightingDirection());
        Debug.DrawRay(ray.origin,  ray.direction*(attackMaxDistance), Color.yellow, 1000f);

        RaycastHit hit;

        if (Physics.Raycast(ray.origin, ray.direction, out hit, attackMaxDistance, enemyLayer))
        {
            // The hit collider must carry the Enemy tag as well as EnemyAI and CharacterHealth
            // components, because GetComponent results are used without checks.
            if (hit.collider.tag == "Enemy")
            {
                audioSource.PlayOneShot(punchSound);

                if (hit.collider.GetComponent<EnemyAI>().isBlocking)
                {
                    hit.collider.GetComponent<CharacterHealth>().inflictDamage(punchDamage/2);
                }
                else
                {
                    hit.collider.GetComponent<CharacterHealth>().inflictDamage(punchDamage);
                }
            }
        }
        isPunching = false;
        characterMovement.CanMove = true;
    }

    private void doAttack()
    {
        // Cooldown reset
        oldAttackTime = curAttackTime;
        characterMovement.CanMove = false;


        // Attack without item
        if (isAttacking && !characterInventory.hasItemEqupped())
        {
            animator.SetBool("isJabbing", true);
            Ray ray = new Ray(raycastObj.transform.position, getFightingDirection());
            Debug.DrawRay(ray.origin, ray.direction * (attackMaxDistance), Color.yellow, 1000f);

            RaycastHit hit;

            if (Physics.Raycast(ray.origin, ray.direction, out hit, attackMaxDistance, enemyLayer))
            {
                if (hit.collider.tag == "Enemy")
                {
                    audioSource.PlayOneShot(jabSound);
                    if(hit.collider.GetComponent<EnemyAI>().isBlocking)
                    {
                        hit.collider.GetComponent<CharacterHealth>().inflictDamage(0);
                    }
                    else
                    {
                        hit.collider.GetComponent<CharacterHealth>().inflictDamage(attackDmg);
                    }
                }
            }
            isAttacking = false;
            characterMovement.CanMove = true;
            return;
        }

        //Attack with item
        if (isAttacking && characterInventory.hasItemEqupped())
        {
            Debug.Log(characterMovement.CanMove);
            Debug.Log("Item Equipped special attack!");
            
            Item itemScript = characterInventory.getFirstItemEquipped().itemObj.GetComponent<Item>();

            // sendet alle nötigen parameter an die jeweilige Item.cs um eine Aktion mit den info's zu machen
            itemScript.doAction(animator, raycastObj, enemyLayer, getFightingDirection(), characterMovement, this, audioSource);

            // After the item's animation time, the coroutine counts one use.
            StartCoroutine(isOverUsedItem(itemScript,itemScript.animTime));
            isAttacking = false;

        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawLine(raycastObj.transform.position, raycastObj.transform.position + (getFightingDirection() * 4));
    }

    /// <summary>
    /// Maps the four-way looking direction onto a world axis. Any other value falls back to
    /// forward.
    /// </summary>
    private Vector3 getFightingDirection()
    {
        if (characterMovement.lookingDirection == CharacterMovement.Directions.Right)
        {
            return Vector3.right;
        }

        if(characterMovement.lookingDirection == CharacterMovement.Directions.Left)
        {
            return Vector3.left;
        }

        if (characterMovement.lookingDirection == CharacterMovement.Directions.Forward)
        {
            return Vector3.forward;
        }

        if (characterMovement.lookingDirection == CharacterMovement.Directions.Backwards)
        {
            return Vector3.back;
        }


        return Vector3.forward;
    }

    /// <summary>
    /// Adds one use after the animation ends. When uses reach maxUses, the counter is reset, the
    /// item is removed by name, the animator returns to Idle and movement is restored.
    /// </summary>
    IEnumerator isOverUsedItem(Item itemScript, float animTime)
    {

        yield return new WaitForSeconds(animTime);

        itemScript.CurUses += 1;
        if(itemScript.CurUses >= itemScript.maxUses)
        {
            itemScript.CurUses = 0;
            animator.Play("Idle");
            characterInventory.removeItemFromInventory(itemScript.itemName);
            Debug.Log("Disable Item because we overused it...");
            characterMovement.CanMove = true;
        }
    }


}
