using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingLevel : MonoBehaviour {

    // Use this for initialization
    void Start () {

        // Shows the loading screen for four seconds before Level1 loads.
        Invoke("load",4)	;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void load()
    {


        SceneManager.LoadScene("Level1");
    }
}
