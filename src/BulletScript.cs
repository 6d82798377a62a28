using UnityEngine;

public class BulletScript : MonoBehaviour {
	private ParticleSystem par;
	// Use this for initialization
	void Start () {
		par = GetComponent<ParticleSystem> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Player") {
			par.Play ();
			// The short delay lets the burst start before the bullet is destroyed.
			Invoke ("destroy", 0.05f);

		}

		
	}

	void destroy(){
		Destroy (this.gameObject);
	}
}
