using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Chase-and-shoot trigger for an enemy: while a Player-tagged collider stays inside and
/// enemyScript is alive, it measures the distance from enemy to player, sets Run, steps enemy
/// toward captain and faces the player, switching to Shoot once closer than distancemin.
/// </summary>
public class EnemyShoot : MonoBehaviour
{
    public Animator anim;
    public NavMeshAgent nav;
    public float distancemin = 1f;
    public NavFollow navFollow;
    public Transform enemy;
    public GameObject player;
    public float distance;
    public EnemyScript enemyScript;
    public float random;
    public GunShoot gunShoot;
    public GameObject playerCam;
    public GameObject mainCam;
    public GameObject captain;
    public CharacterController cc;


    public float speed = 10f;

    void Start()
    {
        nav = GetComponentInParent<NavMeshAgent>();
        navFollow = GetComponentInParent<NavFollow>();
    }

    private void Update()
    {

        // Looked up by tag every frame, so OnTriggerStay always reads the current Player object.
        player = GameObject.FindGameObjectWithTag("Player");

    }

    void OnTriggerStay(Collider other)
    {

        if (other.gameObject.tag == "Player" && !enemyScript.death)
        {
            distance = Vector3.Distance(enemy.position, player.transform.position);

            anim.SetBool("Run", true);


            Move();

            enemy.LookAt(player.transform.position);

            if (distance < distancemin && !enemyScript.death)
            {

                anim.SetBool("Run", false);

                enemy.LookAt(player.transform.position);

                anim.SetBool("Shoot", true);


            }


        }


    }
    public void Move()
    {

        // Shoot is cleared only here, so it stays on until the enemy is again beyond distancemin
        // while cc is grounded.
        if (distance > distancemin && cc.isGrounded )
        {
            anim.SetBool("Shoot", false);
            float step = speed * Time.deltaTime;


            // Moves the transform toward captain, not the player; with speed 10 and a 0.02 s
            // physics step, each call moves 0.2 units.
            enemy.position = Vector3.MoveTowards(enemy.position, captain.transform.position, step);


        }



    }



    private void punch()
    {


        anim.SetTrigger("Punch");

    }

}
