using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Brute-form player: keeps the animator state in step, flies, and takes gunshot damage as the hero
/// takes enemy hits.
/// </summary>
public class PlayerScript : MonoBehaviour {

    Animator anim;

    public HulkAnimationStates currentState;
    public bool flying;
    public int random;
    public int currentHealth;
    public Slider healthSlider;
    public GameObject youLose;
    public GameObject Controls;

    public int startingHealth = 100;                            // The amount of health the player starts the game with.

    void Awake()
    {
        currentHealth = startingHealth;

    }

    // Use this for initialization
    void Start () {

        anim = GetComponent<Animator>();

    }

    public void takeDamage(int amount, Vector3 point)
    {

        currentHealth -= amount;

        healthSlider.value = currentHealth;

        if (currentHealth <= 0)
        {

            anim.SetBool("Death", true);

            Controls.SetActive(false);
            youLose.SetActive(true);
        }

    }

}
