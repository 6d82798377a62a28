/*
 * Enemy health, death and gunfire. Hits arrive by tag: Punch or Kick triggers and Spinner
 * collisions kill outright, while HPunch and HKick triggers take playerHit from EnemyHealth
 * through enemyDie. Every death path checks and then sets death, sets the Death animator flag,
 * removes the minimap item and hides Surrender, so these handlers ignore later hits. Most of these
 * paths also schedule disable, which brings back MainCam and normal time. Shoot spawns a bullet
 * and lights the muzzle, and FinalShoot or Shoot itself schedules DisableEffects to switch the
 * light off.
 */
using UnityEngine;
using StateMachine;

public class EnemyScript : MonoBehaviour
{
    public Rigidbody rigi;
    public Animator anim;
    public Transform target;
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
    public GameObject Camerax;
    public GameObject MainCam;
    public GameObject playerCam;

    public float forceImpact = 100f;
    public bool walk = true;
    public float enemySpeed = 50;
    public float distancemin = 0.4f;
    float timer;                                    // A timer to determine when to fire.
    Ray shootRay;                                   // A ray from the gun end forwards.
    RaycastHit shootHit;                            // A raycast hit to get information about what was hit.
    int shootableMask;                              // A layer mask so the raycast only hits things on the shootable layer.
    public LineRenderer gunLine;                     // Reference to the line renderer.
    public Light gunLight;                           // Reference to the light component.
    public ParticleSystem gunParticles;             // Reference to the particle system.
    AudioSource gunAudio;

    public Transform shootingPoint;

    
    public GameObject bullet;
    public GameObject bulletShooter;
    public float shootSpeed;
    public GameObject Cube;

    float startingHealth = 200f;
    public float playerHit = 10;
    public int damagePerShot = 1;                  // The damage inflicted by each bullet.
    float effectsDisplayTime = 0.2f;                // The proportion of the timeBetweenBullets that the effects will display for.
    public float range = 100f;



    void Awake()
    {
        // Set in Awake so health starts at 200 before Start or any collision runs.
        EnemyHealth = startingHealth;

    }

    // Use this for initialization
    void Start()
    {
        // Replaces whatever Animator and Rigidbody were assigned in the Inspector with the ones on
        // this object.
        anim = GetComponent<Animator>();

        rigi = GetComponent<Rigidbody>();
 
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {

        if(collision.gameObject.tag == "Spinner")
        {

            if(!death)
            {

                // The upward push and the push along the character's facing are added in the same
                // step, so they sum into one diagonal push.
                rigi.AddForce(Vector3.up * forceImpact);

                rigi.AddForce(character.transform.forward * forceImpact );

                anim.SetBool("Death", true);

                Surrender.SetActive(false);

                AudioManager._Instance.EnemyDeath();

                // die is never assigned in this class, so DestroyItem always receives false here.
                GetComponent<bl_MiniMapItem>().DestroyItem(die);
                playerCam = GameObject.Find("CameraX");
                // Find skips inactive objects, so after an earlier Spinner kill CameraX is already off.
                if (playerCam != null)
                {
                    playerCam.GetComponent<Camera>().enabled = false;
                    playerCam.SetActive(false);
                }
                // Camerax stays on until disable runs and switches back to MainCam.
                Camerax.SetActive(true);
                // Invoke counts scaled time, so the 2 second delay below lasts about 2 / 0.4 = 5
                // real seconds.
                Time.timeScale =  0.4f;
                Cube.SetActive(false);
                Invoke("disable", 2);

                death = true;
            }
            

        }
    }
    /// <summary>
    /// Same death as a Spinner hit, but it keeps the current camera and time scale and schedules no
    /// disable.
    /// </summary>
    public void MagicDeath()
    {

        if (!death)
        {

            rigi.AddForce(Vector3.up * forceImpact);

            rigi.AddForce(character.transform.forward * forceImpact);

            anim.SetBool("Death", true);

            Surrender.SetActive(false);

            AudioManager._Instance.EnemyDeath();

            GetComponent<bl_MiniMapItem>().DestroyItem(die);

            death = true;
            Debug.Log("eFFECT");

        }
    }

    void OnTriggerEnter(Collider col)
    {

        // Punch and Kick kill at once while alive, whatever the health.
        if (col.gameObject.tag == "Punch" && !death)
        {

          // Punch deaths add an upward push; the Kick branch below only pushes along the
          // character's facing.
          rigi.AddForce(Vector3.up * forceImpact);

          rigi.AddForce(character.transform.forward * forceImpact);

          anim.SetBool("Death", true);

          death = true;

          GetComponent<bl_MiniMapItem>().DestroyItem(die);

         

          Surrender.SetActive(false);

          // disable also turns Camerax off and MainCam on, even though this path never switched
          // cameras.
          Invoke("disable",2);

       }

        if (col.gameObject.tag == "Kick" && !death)
        {

         rigi.AddForce(character.transform.forward * forceImpact);

         anim.SetBool("Death", true);

          death = true;

          GetComponent<bl_MiniMapItem>().DestroyItem(die);

          

          Surrender.SetActive(false);

            Invoke("disable", 2);

        }

        if (col.gameObject.tag == "HPunch" && !death)
        {

            // Plays the hit reaction first; enemyDie may then set the Death flag in the same call
            // when health reaches zero.
            anim.Play("GotHit");

            enemyDie(playerHit);

            AudioManager._Instance.OnEnemyPunchSound();

        }

        if (col.gameObject.tag == "HKick" && !death)
        {

            anim.Play("GotHit");

            enemyDie(playerHit);

           

        }

     }

    /// <summary>
    /// Enables the collider on Punch for the attack window; it stays enabled until EnemyAttackOff
    /// is called.
    /// </summary>
    public void EnemyAttack()
    {

        Punch.GetComponent<Collider>().enabled = true;

    }
    public void EnemyAttackOff()
    {

        Punch.GetComponent<Collider>().enabled = false;

    }
    /// <summary>
    /// Subtracts before testing, so health can go below zero, and death keeps the block to the
    /// first crossing; from 200 with amount 10, the twentieth call lands on 0 and runs it.
    /// </summary>
    public void enemyDie(float amount)
    {

        EnemyHealth -= amount;
        if (EnemyHealth <= 0 && !death)
        {

            // Pushed along target's facing, where the other death paths use character's facing.
            rigi.AddForce(target.transform.forward * forceImpact);

            anim.SetBool("Death", true);

            AudioManager._Instance.EnemyDeath();

            death = true;


            GetComponent<bl_MiniMapItem>().DestroyItem(die);

            
            Surrender.SetActive(false);

            Invoke("disable", 2);

        }


    }


    /// <summary>
    /// Undoes the Spinner camera switch and slow motion, 2 scaled seconds after each death that
    /// scheduled it.
    /// </summary>
    void disable()
    {

        Camerax.SetActive(false);
        MainCam.SetActive(true);
        Time.timeScale = 1;

    }

    

    /// <summary>
    /// Schedules DisableEffects after effectsDisplayTime (0.2 s); Shoot schedules its own call at
    /// 0.5 s too, so the light goes off at the earlier one.
    /// </summary>
    public void FinalShoot()
    {

        Shoot();
        Invoke("DisableEffects", effectsDisplayTime);

    }

   public void Shoot()
    {

        // Stop followed by Play restarts the muzzle particles even if the previous burst is still
        // running.
        gunParticles.Stop();
        gunParticles.Play();
        gunLight.enabled = true;

        GameObject bulletClone;

        bulletClone = Instantiate(bullet, bulletShooter.transform.position, bulletShooter.transform.rotation);

        // Pushes the new bullet along bulletShooter's forward with shootSpeed as the force; a
        // shootSpeed of 0 adds no push.
        bulletClone.GetComponent<Rigidbody>().AddForce(bulletShooter.transform.forward * shootSpeed);

        AudioManager._Instance.OnShootingSound();


        Invoke("DisableEffects", 0.5f); 

    }

    /// <summary>
    /// Only the light is switched off; the particles are not stopped here.
    /// </summary>
    public void DisableEffects()
    {
        gunLight.enabled = false;

    }
}
