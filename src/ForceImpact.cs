using UnityEngine;

/// <summary>
/// Knock-away prop: a Punch or Kick trigger, or a Spinner collision, plays its particles, paints
/// mat black and pushes the body up, with punches and kicks also pushing along the player's facing.
/// Three seconds later Deactivate hides the object and restores the colour saved in Start.
/// </summary>
public class ForceImpact : MonoBehaviour {

    ParticleSystem par;
    Rigidbody rigi;
    public Transform target;
    public float force = 100;
    public float UpForce = 100;
    public GameObject mat;


    public HulkAnimationStates hulkstates;
    private Animator hulkAnim;
    public PlayerScript player;
    public GameObject character;

    Color carColor;


	// Use this for initialization
	void Start () {

        // A Player-tagged object must be active at Start, because both trigger branches read its
        // facing.
        character = GameObject.FindGameObjectWithTag("Player");
        rigi = GetComponent<Rigidbody>();
        par = GetComponent<ParticleSystem>();
        // Keeps the original colour so Deactivate can restore it when the car is disabled.
        carColor = mat.GetComponent<Renderer>().material.color;

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Punch")
        {
            par.Play();
           

            // Each hit also schedules another Deactivate, so several hits lead to several
            // deactivations.
            mat.GetComponent<Renderer>().material.color = Color.black;
            // Both forces are added in one step and combine into a push up and along the player's
            // facing.
            rigi.AddForce(Vector3.up * UpForce);
            rigi.AddForce(character.transform.forward * force);
            Invoke("Deactivate", 3);
        }

        else if (col.gameObject.tag == "Kick")
        {
            par.Play();

            mat.GetComponent<Renderer>().material.color = Color.black;
            rigi.AddForce(Vector3.up * UpForce);
            rigi.AddForce(character.transform.forward * force);
            Invoke("Deactivate", 3);
        }
    }

    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "Spinner")
        {
            par.Play();

            mat.GetComponent<Renderer>().material.color = Color.black;
            // Spinner hits only push upward.
            rigi.AddForce(Vector3.up * UpForce);
           
            Invoke("Deactivate", 3);
        }

    }

    void Deactivate()
    {

        gameObject.SetActive(false);
        // The colour is reset after deactivation, so the object shows its original colour if it is
        // enabled again.
        mat.GetComponent<Renderer>().material.color = carColor;


    }
}
