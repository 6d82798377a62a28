/*
 * Drives an enemy while the Player tagged object stays inside this trigger, as long as enemyScript
 * reports the enemy alive. Each physics step measures the distance, sets the Run animation, moves
 * the enemy and faces the player. Once within distancemin it stops running and fires the Punch
 * trigger.
 */
using UnityEngine;
using UnityEngine.AI;

public class DetectPlayer : MonoBehaviour
{
    public Animator anim;
    public NavMeshAgent nav;
    public NavFollow navFollow;
    public Transform enemy;
    public GameObject player;
    public float distance;
    public float distancemin = 1f;
    public EnemyScript enemyScript;
    public float speed = 10;
    public float random;
    public GameObject captain;
    public CharacterController cc;

    // Use this for initialization
    void Start()
    {
    }
    void Update()
    {
        // The player is looked up by tag every frame, so OnTriggerStay always uses the current
        // Player object.
        player = GameObject.FindGameObjectWithTag("Player");
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (enemyScript.death == false)
            {
                // The distance is computed before Move is called, so Move reads this step's value,
                // not the previous one.
                distance = Vector3.Distance(enemy.position, player.transform.position);
                anim.SetBool("Run", true);
                Move();
                enemy.LookAt(player.transform.position);
                // The inner recheck of death is redundant here, because the outer branch already
                // requires it to be false.
                if (distance < distancemin)
                {
                    if (enemyScript.death == false)
                    {
                        anim.SetBool("Run", false);
                        enemy.LookAt(player.transform.position);
                        anim.SetTrigger("Punch");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Moves toward captain's position, not the player's, and only while farther than distancemin
    /// and grounded. For example, with speed 10 and a delta time of 0.02 the step is 0.2 units.
    /// </summary>
    public void Move()
    {
        if (distance > distancemin)
        {
            if (cc.isGrounded)
            {
                anim.SetBool("Shoot", false);
                var step = speed * Time.deltaTime;
                enemy.position = Vector3.MoveTowards(enemy.position, captain.transform.position, step);
            }
        }
    }
    void punch()
    {
        anim.SetTrigger("Punch");
    }
}
