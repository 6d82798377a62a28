using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Human-form player. FixedUpdate feeds the Vertical joystick axis from ETCInput into the Speed and
/// SpeedN animator floats, Punch and Kick play attack clips, and the Collision methods switch the
/// punch and kick colliders on and off. EPunch or EKick triggers cost amount health and update
/// healthSlider, and death shows youLose. Jump sets the Jump flag, Force lifts the body, and layer
/// 10 contacts together with the readytoLand flag decide when the landing effects play.
/// </summary>
public class HumanScript : MonoBehaviour {

    private float h;
    public float v;
    Rigidbody rigi;
    Animator anim;

    public HumanAnimationStates currentState;

    EnemyScript enemy;
    public EnemyAnimationStates enemyStates;
    public int currentHealth;
    public Slider healthSlider;
    public Slider rageSlider;
    public Image DamageImage;
    public bool damage;
    public int random;
    public GameObject youLose;

    public GameObject Controls;
    public bool grounded;
    public bool readytoLand;
    public ParticleSystem par1, par2, par3;
    public GameObject punch;
    public GameObject kick;


    public float speed = 10f;
    public float jumpSpeed = 100f;
    public int startingHealth = 100;                            // The amount of health the player starts the game with.
    public float flashSpeed = 5f;                               // The speed the damageImage will fade at.
    public Color flashColor = new Color(1f, 0f, 0f, 0.1f);      // The colour the damageImage is set to, to flash.
    public int amount = 5;

    void Awake()
    {
        // Set in Awake so health is full before the first hit; with 100 and amount 5, the
        // twentieth EPunch or EKick reaches 0.
        currentHealth = startingHealth;

    }


    // Use this for initialization
    void Start () {


        rigi = GetComponent<Rigidbody>();
        anim = GetComponent<Animator>();

    }
	
	// Update is called once per frame
	void Update () {

	
    }

    void FixedUpdate()
    {

        h = ETCInput.GetAxis("Horizontal");
        v = ETCInput.GetAxis("Vertical");



        anim.SetFloat("Speed", v);
        anim.SetFloat("SpeedN", v);



    }

    public void Punch()
    {

        anim.Play("Attack");

    }

    public void Kick()
    {


        anim.Play("Kick");

    }

    void OnTriggerEnter(Collider other)
    {

      if (other.gameObject.tag == "EPunch" || other.gameObject.tag == "EKick")
       {

                anim.Play("Hitimpact");

               

                currentHealth -= amount;

                healthSlider.value = currentHealth;

                // Health is not clamped, so hits after death go below zero and run this block
                // again.
                if (currentHealth <= 0)
                {

                    anim.SetBool("Death", true);

                    Controls.SetActive(false);
                    youLose.SetActive(true);
                }

           

       }
       

     }

    public void Jump()
    {


        anim.SetBool("Jump", true);    
    }

    public void Force()
    {

        // Clears grounded at once; the next layer 10 contact sets it again.
        rigi.AddForce(Vector3.up * jumpSpeed);

        grounded = false;

    }

    void landReadyN()
    {

        readytoLand = false;
    }

    void landReady()
    {

        readytoLand = true;
    }

    private void OnCollisionStay(Collision collision)
    {

        if(collision.gameObject.layer == 10)
        {

            grounded = true;

            // Scheduled on every stay step, so readytoLand turns false about 0.5 s after
            // touchdown.
            Invoke("landReadyN", 0.5f);
           
        }

        // Runs on each stay step while readytoLand is set; the flag is set 0.5 s after leaving
        // layer 10 and cleared by a pending landReadyN.
        if (collision.gameObject.layer == 10 && readytoLand )
        {

            anim.SetBool("Jump", false);
            par1.Play();
            par2.Play();
            par3.Play();


        }




    }

    private void OnCollisionExit(Collision collision)
    {

        if (collision.gameObject.layer == 10)
        {

            grounded = false;
            // Arms landing 0.5 s after contact with layer 10 ends.
            Invoke("landReady", 0.5f);
        }

        




    }

    /// <summary>
    /// Opens the punch hitbox; CollisionOff closes it, and the K variants do the same for the kick
    /// collider.
    /// </summary>
    void CollisionOn()
    {

        punch.GetComponent<Collider>().enabled = true;

    }
    void CollisionOff()
    {

        punch.GetComponent<Collider>().enabled = false;

    }

    void CollisionOnK()
    {

        kick.GetComponent<Collider>().enabled = true;

    }
    void CollisionOffK()
    {

        kick.GetComponent<Collider>().enabled = false;

    }

}
