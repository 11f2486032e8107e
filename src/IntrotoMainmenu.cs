/*
 * Moves this object down 120 units each frame until its y reaches -9000 or below, and loads the
 * "Scene" scene five seconds after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntrotoMainmenu : MonoBehaviour
{
    Vector3 vec;
    void Start()
    {
        StartCoroutine("changeScene");
        vec = new Vector3(0,-120,0);
    }
    void Update(){
        if(transform.position.y > -9000){
            transform.position+= vec;
        }
    }

    IEnumerator changeScene(){
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene("Scene");

    }
}
