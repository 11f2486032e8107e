/*
 * Spawns enemies one at a time in waves. On each frame with no live enemy, it finds the wave whose
 * waveCount equals curWave and spawns that wave's prefab at this object's position, until
 * enemyCount is reached. EnemyDead takes an enemy out of the list, which allows the next spawn.
 * When a wave's count is reached, curWave advances, the counter resets and the text shows a
 * 1-based wave number. Past the last wave index, the YouWin scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class EnemySpawner : MonoBehaviour
{

    /// <summary>
    /// Singleton set in Awake. A second spawner destroys only its own component, not its
    /// GameObject.
    /// </summary>
    public static EnemySpawner instance; 

    #region Serialize Fields 
    [SerializeField] List<GameObject> currentEnemies;

    [SerializeField] List<Waves> availableWaves;
    [SerializeField] int curWave;
    [SerializeField] int curEnemyCount;

    [SerializeField] TextMeshProUGUI waveCountText;


    #endregion


    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            Destroy(this);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        waveCountText.text = "1 / " + availableWaves.Count;
    }

    // Update is called once per frame
    void Update()
    {
        if(currentEnemies.Count <= 0)
        {
            for(int i =0; i< availableWaves.Count; i++)
            {
                if(availableWaves[i].waveCount == curWave)
                {
                    // curEnemyCount counts enemies spawned in the current wave, not enemies alive.
                    // For example, with enemyCount 3 the fourth empty frame after three spawns and
                    // kills advances the wave.
                    if(curEnemyCount< availableWaves[i].enemyCount && currentEnemies.Count<=0)
                    {
                        currentEnemies.Add(Instantiate(availableWaves[i].enemyPrefab,this.transform.position,Quaternion.identity));
                        curEnemyCount++;

                        Debug.Log(curEnemyCount + " " + availableWaves[i].enemyCount);
                    }
                    else if(curEnemyCount>= availableWaves[i].enemyCount)
                    {
                        curWave++;
                        curEnemyCount = 0;

                        if(curWave >= availableWaves.Count)
                        {
                            SceneManager.LoadScene("YouWin");
                        }

                        waveCountText.text = (curWave+1) + " / " + availableWaves.Count;
                    }
                }
            }
        }
    }

    public void EnemyDead(GameObject obj)
    {
        currentEnemies.Remove(obj);
    }
}
