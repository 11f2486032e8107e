/*
 * Heals the Player-tagged object by a random amount when the player's hitbox enters this trigger,
 * plays a sound, then destroys the pickup.
 */
using UnityEngine;

public class HealingItems : MonoBehaviour
{
    int healAmount;

    [SerializeField] AudioClip healSound;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "PlayerHitbox"){
            
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            // Integer Random.Range excludes its upper bound, so heals range from 20 to 74.
            healAmount = Random.Range(20,75);
            CharacterHealth characterHealth = player.GetComponent<CharacterHealth>();

            player.GetComponent<AudioSource>().PlayOneShot(healSound);


            characterHealth.increaseHealth(healAmount);

            Destroy(gameObject);
        }
    }
}
