using UnityEngine;

/// <summary>
/// Final-mission trigger: when the player enters, it shows npcCam and Image for 4 seconds, then
/// returns to mainCam, activates every enemy in enemies and sets Check. From then on it counts
/// Surrender-tagged objects each frame. At zero it removes Civi from the minimap, shows youWin
/// after 2 seconds, and after 4 seconds hides youWin and destroys this object.
/// </summary>
public class LastMissionScript : MonoBehaviour {

    public GameObject mainCam;
    public GameObject npcCam;
    public GameObject[] enemies;
    public GameObject Image;
    public GameObject youWin;
    /// <summary>
    /// Starts at 3 so the zero check cannot pass before Check turns counting on.
    /// </summary>
    public int enemyCount = 3;
    public bool Check;
    public GameObject Civi;
    public GameObject Civi2;
    public GameObject Capsule;
    bool die;
    bool isWon;



    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(Check)
        {

            enemyCount = GameObject.FindGameObjectsWithTag("Surrender").Length;


        }

        // Runs once, the first frame the count is zero.
        if (enemyCount == 0 && !isWon)
        {

            isWon = true;
            Invoke("Win", 2);
            Civi.GetComponent<bl_MiniMapItem>().DestroyItem(die);
            Invoke("Destroy", 4);

        }


    }

    void OnTriggerEnter(Collider other)
    {

        if(other.gameObject.tag == "Player")
                
        {

            mainCam.SetActive(false);

            npcCam.SetActive(true);

            Image.SetActive(true);

            Invoke("enemyActivate", 4);

        }



    }

    void enemyActivate()
    {


        Image.SetActive(false);
        npcCam.SetActive(false);
        mainCam.SetActive(true);


        foreach (GameObject enemy in enemies)

        {
            enemy.SetActive(true);

        }

        Check = true;

    }

    void Destroy()

    {

        youWin.SetActive(false);
        // Resolves to Object.Destroy, not this method, and removes the whole mission object.
        Destroy(gameObject);

    }

    void Win()
    {


        youWin.SetActive(true);

    }

    void cam()
    {


        mainCam.SetActive(false);

        npcCam.SetActive(true);

        Image.SetActive(true);

    }



    
}
