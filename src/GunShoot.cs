using UnityEngine;

/// <summary>
/// Raycast gun aimed at the Hero layer. Only a PlayerScript on the hit collider takes damage.
/// </summary>
public class GunShoot : MonoBehaviour {
    float timer;                                    // A timer to determine when to fire.
    Ray shootRay;                                   // A ray from the gun end forwards.
    RaycastHit shootHit;                            // A raycast hit to get information about what was hit.
    int shootableMask;                              // A layer mask so the raycast only hits things on the shootable layer.
    public LineRenderer gunLine;                     // Reference to the line renderer.
    Light gunLight;                           // Reference to the light component.
    ParticleSystem gunParticles;             // Reference to the particle system.
    AudioSource gunAudio;
    float distance;

    public int damagePerShot = 1;                  // The damage inflicted by each bullet.
    float effectsDisplayTime = 0.2f;                // The proportion of the timeBetweenBullets that the effects will display for.
    public float range = 100f;                      // The distance the gun can fire.

   void Awake ()
    {
        // Create a layer mask for the Shootable layer.
        shootableMask = LayerMask.GetMask ("Hero");
        // Both components must sit on this object, or Shoot fails on null.
        gunLine = GetComponent<LineRenderer>();
        gunLight = GetComponent<Light>();
    }

    // Use this for initialization
    void Start () {
		


	}
	
	// Update is called once per frame
	void Update () {

		
	}

    public void FinalShoot()
    {

        Shoot();
        Invoke("DisableEffects", effectsDisplayTime);

    }


     public void Shoot()
     {
        // Reset the timer.
        timer = 0f;


        gunLight.enabled = true;

        gunLine.enabled = true;



        // Enable the line renderer and set it's first position to be the end of the gun.
        gunLine.SetPosition(0, transform.position);

        // Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;

        // Perform the raycast against gameobjects on the shootable layer and if it hits something...
        if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
        {
            // Try and find an EnemyHealth script on the gameobject hit. 
            EnemyScript enemyHealth = shootHit.collider.GetComponent<EnemyScript>();
            // The enemy lookup is unused. Only the player is damaged.
            PlayerScript playerHealth = shootHit.collider.GetComponent<PlayerScript>();
            
            // If the PlayerScript component exists...
            if (playerHealth != null)
            {
                // ... the player should take damage.
                playerHealth.takeDamage(damagePerShot, shootHit.point);
                 
            }

            // Set the second position of the line renderer to the point the raycast hit.
            gunLine.SetPosition(1, shootHit.point);
        }
        // If the raycast didn't hit anything on the shootable layer...
        else
        {

            // ... set the second position of the line renderer to the fullest extent of the gun's range.
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);
        }
    }



    public void DisableEffects()
    {


        gunLight.enabled = false;
        gunLine.enabled = false;


    }
}
