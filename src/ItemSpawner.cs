/*
 * Clones a random prefab from availableItems at a random spawn point each time spawnCooldown
 * seconds of accumulated frame time have passed.
 */
using UnityEngine;

public class ItemSpawner : MonoBehaviour
{
    [SerializeField] GameObject[] availableItems;
    [SerializeField] GameObject[] spawnPoints;
    [SerializeField] float spawnCooldown = 20.0f;

    [SerializeField] float oldSpawnTime = 0.0f;
    [SerializeField] float curSpawnTime = 0.0f;


    // Update is called once per frame
    void Update()
    {
        curSpawnTime += Time.deltaTime;
        // With a cooldown of 20, spawns occur once curSpawnTime reaches 20, then 40 and so on. An
        // overshooting frame moves each later deadline by the overshoot.
        if(curSpawnTime >= oldSpawnTime + spawnCooldown){
            Debug.Log("Spawn Item!");
            oldSpawnTime = curSpawnTime;
            spawnNewItem();

        }
    }
  

    void spawnNewItem(){
        // Integer Random.Range excludes its maximum, so indices stay valid. Both arrays need at
        // least one entry.
        int randomItemID = Random.Range(0,availableItems.Length);
        GameObject item = availableItems[randomItemID];

        int spawnID = Random.Range(0,spawnPoints.Length);
        GameObject spawnPoint = spawnPoints[spawnID];
        Instantiate(item,spawnPoint.transform.position,Quaternion.identity);
    }
}
