/*
 * When the player's hitbox enters, checks the Player-tagged object's CharacterInventory for space.
 * If there is room, it looks up the entry named itemName, adds it and removes this pickup;
 * otherwise it only logs.
 */
using UnityEngine;


public class ItemPickup : MonoBehaviour
{
    [SerializeField] string itemName;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "PlayerHitbox"){
            Debug.Log("Player entered! " + itemName);

            GameObject player = GameObject.FindGameObjectWithTag("Player");
            CharacterInventory characterInventory = player.GetComponent<CharacterInventory>();

            if(characterInventory.hasEnoughSize()){
                // Destroy takes effect at the end of the frame, so the lookup and add below still
                // run.
                Destroy(gameObject);

                ArrayItem a = characterInventory.findAvailableItemWithName(itemName);
                Debug.Log(a.name);
                characterInventory.addItemToInventory(a);
            }else{
                Debug.Log("Not enough Inventory size");
            }

        }
    }
        
}
