/*
 * Turns the Punch collider on and off and fires bullets with a muzzle flash. Shoot makes
 * DisableEffects turn the light off half a second later.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour {
	public GameObject Punch, Kick;
	public ParticleSystem gunParticles;
	public Light gunLight;
	public GameObject bullet,bulletShooter;
	public float shootSpeed = 1000.0f;

	public Rigidbody rigi;
	void Start(){
		rigi = GetComponentInParent<Rigidbody> ();
	}
	void Update(){

	}

	public void EnemyAttack(){
		Punch.GetComponent<Collider> ().enabled = true;
	}

	public void EnemyAttackOff(){
		Punch.GetComponent<Collider> ().enabled = false;
	}
	public void Shoot(){
		// Stopping first restarts the particle burst, even if an earlier shot is still playing.
		gunParticles.Stop ();
		gunParticles.Play ();
		gunLight.enabled = true;
		GameObject bulletClone = Instantiate(bullet,bulletShooter.transform.position,bulletShooter.transform.rotation);
		// The push runs along the shooter's forward axis and scales with shootSpeed, so the bullet
		// prefab needs a Rigidbody.
		bulletClone.GetComponent<Rigidbody> ().AddForce (bulletShooter.transform.forward * shootSpeed);
		Invoke ("DisableEffects", 0.5f);
	}
	public void DisableEffects(){
		gunLight.enabled = false;
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Punch") {

		}
		if (col.gameObject.tag == "Kick") {

		}
		if (col.gameObject.tag == "HPunch") {
			Debug.Log ("Player hit");
		}
		if (col.gameObject.tag == "HKick") {
			
		}
		
	}
}
