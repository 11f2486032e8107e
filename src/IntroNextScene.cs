/*
 * Loads the Intro scene five seconds after start, using a coroutine started by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroNextScene : MonoBehaviour
{
    float time;
    void Start()
    {
        StartCoroutine("changeScene");
    }

    IEnumerator changeScene(){
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene("Intro");

    }
}
