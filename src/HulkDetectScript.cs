using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Detection zone for a hulk enemy: Start takes the Animator, NavMeshAgent, NavFollow and
/// HulkEnemyScript from the parents, and while a Player-tagged collider stays inside and the enemy
/// lives, navigation and Run drive a chase toward the player.
/// </summary>
public class HulkDetectScript : MonoBehaviour {

    public Animator anim;
    public NavMeshAgent nav;
    public float distancemin = 1;
    public NavFollow navFollow;
    public Transform enemy;
    public GameObject player;
    public float distance;
    public HulkEnemyScript enemyScript;
    public float random;


    // Use this for initialization
    void Start () {
        anim = GetComponentInParent<Animator>();
        nav = GetComponentInParent<NavMeshAgent>();
        navFollow = GetComponentInParent<NavFollow>();
        enemyScript = GetComponentInParent<HulkEnemyScript>();


    }

    private void Update()
    {

        player = GameObject.FindGameObjectWithTag("Player");
       
    }

    void OnTriggerStay(Collider other)
    {

        if (other.gameObject.tag == "Player" && !enemyScript.death)
        {
            distance = Vector3.Distance(enemy.position, player.transform.position);

            anim.SetBool("Run", true);

            navFollow.enabled = true;
            nav.enabled = true;

            enemy.LookAt(player.transform.position);

            // Inside distancemin, navigation is switched off, an integer from 0 to 2 goes to
            // enemyScript.random and Punch fires.
            if (distance < distancemin && !enemyScript.death)
            {

                anim.SetBool("Run", false);

                navFollow.enabled = false;
                nav.enabled = false;

                enemy.LookAt(player.transform.position);

                enemyScript.random = Random.Range(0, 3);

                // OnTriggerStay runs every physics step, so Punch is set again on each step while
                // in range.
                anim.SetTrigger("Punch");


            }


        }


    }
    private void punch()
    {


        anim.SetTrigger("Punch");

    }
}
