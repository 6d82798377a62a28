using UnityEngine;

public class MagicDetect : MonoBehaviour {


    public GameObject Enemy;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Only logs what it hits. The Enemy field is not used.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {

        Debug.Log("O yes " + collision.gameObject.name);
       


    }
}
