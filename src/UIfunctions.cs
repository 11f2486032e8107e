/*
 * Button handlers that swap two object sets: StartGame hides the menu set and shows the game set,
 * EnableMenu does the reverse, and Exit quits the application.
 */
using UnityEngine;

public class UIfunctions : MonoBehaviour
{
    [SerializeField] GameObject[] thingsToDeactivate;
    [SerializeField] GameObject[] thingsToActivate;

    public void StartGame(){
        foreach(GameObject g in thingsToDeactivate){
            g.SetActive(false);
        }

        foreach(GameObject g in thingsToActivate){
            g.SetActive(true);
        }
    }

     public void EnableMenu(){
        foreach(GameObject g in thingsToActivate){
            g.SetActive(false);
        }

        foreach(GameObject g in thingsToDeactivate){
            g.SetActive(true);
        }
    }

    public void Exit(){
        Application.Quit();
    }
}
