using UnityEngine;

public class CubeFollow : MonoBehaviour {
	public GameObject cube;
	public float speed = 50f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Reassigned every frame so the agent keeps tracking the cube as it moves.
		GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = cube.transform.position;
	}
}
