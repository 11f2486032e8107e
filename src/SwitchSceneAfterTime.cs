/*
 * Loads sceneName, which defaults to Theme, once the serialized time in seconds has passed after
 * start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
public class SwitchSceneAfterTime : MonoBehaviour
{

    [SerializeField] float time;
    [SerializeField] string sceneName = "Theme";

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(switchSceneAfterTime(time));
    }


    /// <summary>
    /// The parameter shadows the field, and Start passes the field's value.
    /// </summary>
    IEnumerator switchSceneAfterTime(float time)
     {
         yield return new WaitForSeconds(time);
         SceneManager.LoadScene(sceneName);
     }
}
