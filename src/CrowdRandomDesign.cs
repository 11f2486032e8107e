/*
 * Gives a crowd member a random face material and either a cheering or a clapping animation, then
 * rerolls both every changeRandomTime seconds. Start does the first roll and launches a coroutine
 * that waits, rerolls and starts a fresh copy of itself, so the cycle keeps repeating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrowdRandomDesign : MonoBehaviour
{
    [SerializeField] private Material[] faces;
    [SerializeField] private float changeRandomTime = 30f;

    private Animator animator;

    private SkinnedMeshRenderer meshRenderer;

    [SerializeField] private int faceIndex;
    [SerializeField] private int animIndex;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
    }

    void Start()
    {
        setRandomThings();
        
        
        StartCoroutine("getRandomFaceAndAnim");
    }

    IEnumerator getRandomFaceAndAnim()
    {
        yield return new WaitForSeconds(changeRandomTime);

        setRandomThings();
        
        StartCoroutine("getRandomFaceAndAnim");
    }

    private void setRandomThings() {

        //When Clap and Cheer are already true, reset it and then decide about new animation
        animator.SetBool("isCheering", false);
        animator.SetBool("isClapping", false);

        // The integer Range excludes its upper bound, so every face index can be drawn; animIndex
        // runs from 0 to 99, and 50 to 99, half the outcomes, choose cheering.
        faceIndex = Random.Range(0, faces.Length);
        animIndex = Random.Range(0, 100);

        meshRenderer.material = faces[faceIndex];
        if(animIndex >= 50)
        {
            animator.SetBool("isCheering", true);
            return;
        }
        animator.SetBool("isClapping", true);
    }
}
