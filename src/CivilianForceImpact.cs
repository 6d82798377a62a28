/*
 * When a trigger tagged HPunch or HKick or a collision tagged Spinner hits this object, it sets
 * the Fall animator flag, pushes the body, and deactivates the object two seconds later. Start
 * finds target by the Player tag.
 */
using UnityEngine;

public class CivilianForceImpact : MonoBehaviour {
	private Rigidbody rigi;
	public GameObject target;
	private Animator hulkAnim;
	public PlayerScript player;
	public GameObject character;
	public Animator anim;
	public float force = 100f;

	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player");
		rigi = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "HPunch") {
			anim.SetBool ("Fall", true);
			// The push follows the player's facing rather than the contact point.
			rigi.AddForce (target.transform.forward * force);
			Invoke ("Deactivate", 2f);
		} else if (col.gameObject.tag == "HKick") {
			anim.SetBool ("Fall", true);
			rigi.AddForce (target.transform.forward * force);
			Invoke ("Deactivate", 2f);
		}
		
	}
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Spinner") {
			anim.SetBool ("Fall", true);
			rigi.AddForce (target.transform.forward * force);
			Invoke ("Deactivate", 2f);
		}

		
	}

	void Deactivate(){
		this.gameObject.SetActive (false);
		
	}
}
