using UnityEngine;

/// <summary>
/// While enabled, keeps this object's NavMeshAgent headed for the Player.
/// </summary>
public class NavFollow : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = GameObject.FindGameObjectWithTag ("Player").transform.position;
	}
}
