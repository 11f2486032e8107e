/*
 * Tracks hit points for the player and for enemies. Damage, healing and the bar width all go
 * through one value. Reaching zero triggers a single death routine: an NPC notifies EnemySpawner,
 * stops its AI and is destroyed after 5 seconds, while the player loses movement and attacks and
 * the "Theme" scene loads after 1 second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharacterHealth : MonoBehaviour
{
    [SerializeField] private int health = 100;
    [SerializeField] private int maxHealth = 100;
    [SerializeField] private Image healthBar;
    /// <summary>
    /// The movement and fighting components are fetched only when this is false, and only the
    /// player path of Dead uses them.
    /// </summary>
    [SerializeField] private bool isNpc;

    private Animator animator;
    private CharacterMovement charMovement;
    private CharacterFighting charFighting;

    //Sound
    private AudioSource audioSource;
    [SerializeField] private AudioClip deathSound;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        if (!isNpc) { 
            charMovement = GetComponent<CharacterMovement>();
            charFighting = GetComponent<CharacterFighting>();
        }
        updateHealthBar();
    }

    public void inflictDamage(int dmg)
    {
        // This early return makes Dead run only once, because later hits on a dead character are
        // ignored.
        if (health <= 0) return;
        health -= dmg;
        updateHealthBar();

        if (health <= 0)
        {
            Dead();
        }
    }

    public void increaseHealth(int hp)
    {
        // Healing is capped at maxHealth. For example, at 90 health and 100 max, healing by 20
        // adds only 10.
        if (health + hp > maxHealth)
        {
            hp = maxHealth - health;
        }

        health += hp;
        updateHealthBar();
    }

    /// <summary>
    /// Unlike the other setters, this does not redraw the bar or check for death.
    /// </summary>
    public void setHealth(int hp) {
        health = hp;
    }

    private void Dead()
    {
        animator.Play("Dead");
        audioSource.PlayOneShot(deathSound);

        // Enemy
        if (isNpc)
        {
            EnemySpawner.instance.EnemyDead(gameObject);

            gameObject.GetComponent<EnemyAI>().enabled = false;
            StartCoroutine(deleteEnemyAfterTime(5f));
            return;
        }

        // Player
        charMovement.CanMove = false;
        charFighting.CanAttack = false;

        StartCoroutine(changeToLoosingScene());
    }


    private void updateHealthBar()
    {
        if (healthBar)
        {
            RectTransform rectTransform = healthBar.GetComponent<RectTransform>();
            // The bar is two units wide per hit point, so 100 health gives a width of 200.
            rectTransform.sizeDelta = new Vector2(health*2, rectTransform.sizeDelta.y);
        }
    }

    private IEnumerator deleteEnemyAfterTime(float time) {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
    private IEnumerator changeToLoosingScene()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Theme");
    }
}
