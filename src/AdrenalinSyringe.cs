/*
 * Pickup that fires when the player's hitbox trigger enters it: it plays its sound on the
 * Player-tagged object's AudioSource, passes syringeTime and syringeSpeed to
 * CharacterMovement.CharacterSyringeEffect, and then removes itself.
 */
using UnityEngine;

public class AdrenalinSyringe : MonoBehaviour
{
    [HeaderAttribute("Will be added on Top of the normal speed")]
    [SerializeField] float syringeSpeed = 4.0f;
    [SerializeField] float syringeTime = 10f;

    [SerializeField] AudioClip syringeSound;

    

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "PlayerHitbox"){
            
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            CharacterMovement characterMovement = player.GetComponent<CharacterMovement>();

            player.GetComponent<AudioSource>().PlayOneShot(syringeSound);

            characterMovement.CharacterSyringeEffect(syringeTime,syringeSpeed);

            Destroy(gameObject);
        }
    }
}
