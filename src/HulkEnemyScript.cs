using UnityEngine;
using StateMachine;

/// <summary>
/// Health and death for a hulk-type enemy. Start caches its own Animator and Rigidbody and, through
/// the character and humanCharacter objects, the PlayerScript and HumanScript, which Update reads
/// each frame for random and humanStates. Punch, Kick, HPunch and HKick triggers play GotHit and
/// take playerHit from EnemyHealth through enemyDie. At zero, enemyDie stops navigation, pushes the
/// body, sets the Death flag, removes the minimap item and hides Surrender.
/// </summary>
public class HulkEnemyScript : MonoBehaviour
{
    Rigidbody rigi;
    Animator anim;
    public Transform target;
    public EnemyAnimationStates currentState;
    public Collider child;
    public HulkAnimationStates hulkstates;
    public HumanAnimationStates humanStates;
    private Animator hulkAnim;
    public PlayerScript player;
    public GameObject character;

    private Animator humanAnim;
    public HumanScript human;
    public GameObject humanCharacter;
    public GameObject Punch;
    public GameObject kick;

    public bool death;
    public GameObject Surrender;
    public float distance;
    public float random;
    private bool die;
    public float EnemyHealth;

    public float forceImpact = 100f;
    public bool walk = true;
    public float enemySpeed = 50;
    public float distancemin = 0.4f;

    float startingHealth = 200f;
    public float playerHit = 10;
    

    void Awake()
    {
        EnemyHealth = startingHealth;

    }

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();

        rigi = GetComponent<Rigidbody>();

        // character and humanCharacter must be assigned and carry an Animator and the matching
        // script, since Update reads both scripts every frame.
        hulkAnim = character.GetComponent<Animator>();

        player = hulkAnim.gameObject.GetComponent<PlayerScript>();

        humanAnim = humanCharacter.GetComponent<Animator>();

        human = humanAnim.gameObject.GetComponent<HumanScript>();

    }

    // Update is called once per frame
    void Update()
    {
      

        random = player.random;

        humanStates = human.currentState;

    }

   

    void OnTriggerEnter(Collider col)
    {

      // Punch and Kick are handled even after death; enemyDie then only lowers EnemyHealth
      // further.
      if (col.gameObject.tag == "Punch")
        {

         anim.Play("GotHit");

         enemyDie(playerHit);
         

        }

        if (col.gameObject.tag == "Kick")
        {

           
           anim.Play("GotHit");

           enemyDie(playerHit);

          

        }

        if (col.gameObject.tag == "HPunch" && !death)
        {

            anim.Play("GotHit");

            enemyDie(playerHit);


        }

        if (col.gameObject.tag == "HKick" && !death)
        {

            anim.Play("GotHit");

            enemyDie(playerHit);
        }

    }
    public void EnemyAttack()
    {

        Punch.GetComponent<Collider>().enabled = true;

    }
    public void EnemyAttackOff()
    {

        Punch.GetComponent<Collider>().enabled = false;

    }
    /// <summary>
    /// Health can go below zero. The death flag keeps the death block to the first time it reaches
    /// zero.
    /// </summary>
    public void enemyDie(float amount)
    {

        EnemyHealth -= amount;
        // Starting at 200 with playerHit 10, the twentieth hit brings health to 0 and runs this
        // block.
        if (EnemyHealth <= 0 && !death)
        {
            // Both are switched off so they stop steering the body before the push.
            GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            GetComponent<NavFollow>().enabled = false;

            rigi.AddForce(target.transform.forward * forceImpact);

            anim.SetBool("Death", true);

            death = true;


            GetComponent<bl_MiniMapItem>().DestroyItem(die);


            Surrender.SetActive(false);

        }


    }


    /// <summary>
    /// Hides the whole enemy object.
    /// </summary>
    void disable()
    {

        gameObject.SetActive(false);

    }


  
}
