/*
 * Defines the inventory entry type and the weapon items the player fights with. Each concrete Item
 * has fixed damage, use count and animation length. Its doAction starts an animation and casts a
 * ray from raycastPoint along fightingDirection, limited to attackMaxDistance and enemyLayer. A
 * hit collider tagged Enemy gets the sound and CharacterHealth.inflictDamage(dmg). After animTime
 * seconds, a coroutine on the item returns the animator to idle and sets CanMove back to true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Inventory entry that pairs an item's GameObject and an extra object under a lookup name.
/// </summary>
[System.Serializable]

public class ArrayItem
{
  public GameObject itemObj;
    public GameObject additionalObj;
  public string name = "";
}

[System.Serializable]
public abstract class Item : MonoBehaviour{

    public abstract string itemName{get;}
    public abstract int dmg{get;}
    public abstract int maxUses{get;}
    public abstract int CurUses{get;set;}
    public abstract float animTime{get;}

    /// <summary>
    /// Callers pass everything the attack needs, because items keep no reference to the player
    /// beyond what doAction stores.
    /// </summary>
    public abstract void doAction(Animator animator, GameObject raycastPoint, LayerMask enemyLayer, Vector3 fightingDirection, CharacterMovement characterMovement, CharacterFighting characterFighting,AudioSource audioSource);

}

[System.Serializable]
public class ChairItem : Item{
    [SerializeField] public override string itemName 
            { get{ 
                    return "chair";
                }
            }
    [SerializeField] public override int dmg
    {
        get{
                return 50;
            }
    }
           
        public override int maxUses
        {
            get{
                return 2;
            }
        }

        /// <summary>
        /// Backing store for CurUses. Nothing in these classes changes it or compares it with
        /// maxUses.
        /// </summary>
        private int curUses = 0;
        public override int CurUses { get => curUses; set => curUses = value; }

        /// <summary>
        /// Saved in doAction so the delayed coroutine can reset the same animator.
        /// </summary>
        private Animator anim;

        [SerializeField] AudioClip chairSound;
        

        public float attackMaxDistance = 10;

        public override float animTime
        {
            get{
                return 1.5f;
            }
        }
    /// <summary>
    /// Chair: 50 damage, 10 units reach, 1.5 second lockout before movement returns.
    /// </summary>
    public override void doAction(Animator animator, GameObject raycastPoint, LayerMask enemyLayer, Vector3 fightingDirection,CharacterMovement characterMovement, CharacterFighting characterFighting,AudioSource audioSource)
    {
        anim = animator;
        animator.Play("Chair");

        Ray r = new Ray(raycastPoint.transform.position, fightingDirection);
        // Editor-only ray drawn for 1000 seconds so the attack line can be inspected in the Scene
        // view.
        Debug.DrawRay(r.origin, r.direction * attackMaxDistance, Color.yellow, 1000);
        RaycastHit hitInfo; 

        // The layer mask filters the cast before the tag test, so a hit must be on enemyLayer and
        // also tagged Enemy to take damage.
        if (Physics.Raycast(r.origin, r.direction, out hitInfo, attackMaxDistance, enemyLayer))
        {
            if(hitInfo.collider.tag == "Enemy")
            {
                audioSource.PlayOneShot(chairSound);
                hitInfo.collider.GetComponent<CharacterHealth>().inflictDamage(dmg);
            }
        }
        // The coroutine runs on this item's MonoBehaviour, so it keeps running only while the
        // item's GameObject stays active.
        StartCoroutine(disableChairing(characterMovement));
    }

    IEnumerator disableChairing(CharacterMovement move){
        yield return new WaitForSeconds(animTime);
        anim.Play("Idle");
        move.CanMove = true;
    }
}
[System.Serializable]
public class HandschuhItem : Item{
     public override string itemName 
            { get{ 
                    return "gloves";
                }
            }
    public override int dmg
    {
        get{
                return 30;
            }
    }
           
        public override int maxUses
        {
            get{
                return 4;
            }
        }

        private int curUses = 0;
        public override int CurUses { get => curUses; set => curUses = value; }

        private Animator anim;

        [SerializeField] AudioClip gloveSound;
        
        /// <summary>
        /// Gloves: shortest reach, with 30 damage and a 1 second lockout.
        /// </summary>
        [SerializeField] public float attackMaxDistance = 5;

        public override float animTime
        {
            get{
                return 1f;
            }
        }

    public override void doAction(Animator animator, GameObject raycastPoint, LayerMask enemyLayer, Vector3 fightingDirection, CharacterMovement characterMovement, CharacterFighting characterFighting, AudioSource audioSource)
    {
        anim = animator;
        // Uses an animator bool instead of Play, so disableJabbing must clear it or the jab state
        // stays on.
        animator.SetBool("isJabbing", true);

        Ray r = new Ray(raycastPoint.transform.position, fightingDirection);
        Debug.DrawRay(r.origin, r.direction * attackMaxDistance, Color.yellow, 1000);
        RaycastHit hitInfo;
        
        if (Physics.Raycast(r.origin, r.direction, out hitInfo, attackMaxDistance, enemyLayer))
        {
            if(hitInfo.collider.tag == "Enemy")
            {
                audioSource.PlayOneShot(gloveSound);
                hitInfo.collider.GetComponent<CharacterHealth>().inflictDamage(dmg);
            }
        }
        StartCoroutine(disableJabbing(characterMovement));
    }

    /// <summary>
    /// After animTime seconds, clears the jab flag so the animator can leave the state, and lets
    /// the player move again.
    /// </summary>
    IEnumerator disableJabbing(CharacterMovement move){
        yield return new WaitForSeconds(animTime);
        anim.SetBool("isJabbing", false);
        move.CanMove = true;
    }
}
[System.Serializable]
public class KnifeItem : Item{
    [SerializeField] public override string itemName 
            { get{ 
                    return "knife";
                }
            }
    [SerializeField] public override int dmg
    {
        get{
                return 100;
            }
    }
           
        public override int maxUses
        {
            get{
                return 1;
            }
        }

        private int curUses = 0;
        public override int CurUses { get => curUses; set => curUses = value; }

        private Animator anim;

        [SerializeField] AudioClip knifeSound;
        

        public float attackMaxDistance = 10;

        public override float animTime
        {
            get{
                return 1f;
            }
        }
    /// <summary>
    /// Knife: 100 damage in one use, 10 units reach, 1 second lockout, then returns to Idle.
    /// </summary>
    public override void doAction(Animator animator, GameObject raycastPoint, LayerMask enemyLayer, Vector3 fightingDirection, CharacterMovement characterMovement, CharacterFighting characterFighting,AudioSource audioSource)
    {
        anim = animator;
        animator.Play("Knife");

        Ray r = new Ray(raycastPoint.transform.position, fightingDirection);
        Debug.DrawRay(r.origin, r.direction * attackMaxDistance, Color.yellow, 1000);
        RaycastHit hitInfo; 

        if (Physics.Raycast(r.origin, r.direction, out hitInfo, attackMaxDistance, enemyLayer))
        {
            if(hitInfo.collider.tag == "Enemy")
            {
                audioSource.PlayOneShot(knifeSound);
                    hitInfo.collider.GetComponent<CharacterHealth>().inflictDamage(dmg);
            }
        }
        StartCoroutine(disableKnifing(characterMovement));
    }

    IEnumerator disableKnifing(CharacterMovement move){
        yield return new WaitForSeconds(animTime);
        anim.Play("Idle");
        move.CanMove = true;
    }
}
