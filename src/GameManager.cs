using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

/// <summary>
/// Level flow run every frame. It counts active Surrender-tagged objects and schedules won two
/// seconds after none remain, and it counts time down, showing it as m:ss, until running out shows
/// youLose, hides the controls, pauses audio and freezes time. The won and lose paths share
/// isAdsShown, so between them only one interstitial is shown. flyFunction toggles flight mode,
/// swapping the ground buttons for the fly buttons and setting the Fly animator flag and the
/// vignette.
/// </summary>
public class GameManager : MonoBehaviour {
    public GameObject win;
    public int enemyCount;
    public GameObject youWin;
    public GameObject Hulk;
    public GameObject humanHulk;
    public Slider rageSlider;
    public float timer;
    public float humanTimer;
    public GameObject rageButton;
    public Vector3 hulkPosition;
    public Vector3 humanPosition;
    public GameObject hulkCamera;
    public GameObject humanCamera;
    public bool Transform;
    public ParticleSystem par, par2;
    public GameObject Punch;
    public GameObject Kick;
    public GameObject Jump;
    public GameObject HumanPunch;
    public GameObject HumanKick;
    public GameObject HumanJump;

    public float rageValue;
    public GameObject flyButton;
    public GameObject spinnerButton;
    public PlayerScript playerScript;
    public GameObject flyUp;
    public GameObject flyDown;
    public Animator anim;
    bool isFlying;

    public Text timerLabel;
    public float time;
    int minutes;
    int seconds;

    public int time2 ;
    public bool islevelfailed;
    public GameObject youLose;
    public GameObject Controls;
    public GameObject controls2;
    public GameObject Clock;
    public PostProcessingBehaviour post1;
    public PostProcessingProfile post;

    public GameObject MagicDetectButton1;
    public GameObject MagicDetectButton2;
    public GameObject MagicDetectButton3;
    public GameObject MagicDetectButton4;
    public GameObject WeaponChangeButton;

    bool isAdsShown = false;
    bool isWon = false;

    // Use this for initialization
    void Start () {

       // The banner is requested once, when this manager starts.
       admob_mannager.Instance.Showbanner();

        WeaponChangeButton.SetActive(false);


    }
	
	// Update is called once per frame
	void Update ()
    {

        // FindGameObjectsWithTag returns only active objects, so hiding a Surrender-tagged object
        // lowers this count.
        enemyCount = GameObject.FindGameObjectsWithTag("Surrender").Length;

        if(enemyCount == 0 && !isWon)
        {

            // Scheduled once, the first frame the count reaches zero.
            isWon = true;
            // Invoke counts scaled time, so this call waits while Time.timeScale is 0, as it is
            // after a loss.
            Invoke("won", 2);


        }

        if (!islevelfailed)
        {

            time -= Time.deltaTime;

            // Uses time2 from the previous frame, so the label runs one frame behind time; a time2
            // of 90 shows 1:30.
            minutes = time2 / 60;
            seconds = time2 % 60;

        }



        if (time2 >= 0 && !islevelfailed)
        {

            // The cast truncates toward zero, so every time from 0.99 down to -0.99 gives 0; the
            // loss fires in the frame time reaches -1.
            time2 = (int)time;

            timerLabel.text = string.Format("{0:0}:{1:00}", minutes, seconds);

        }

        // Runs once, since islevelfailed stays set and every timer block checks it.
        if(time2 < 0 && !islevelfailed)
        {

            islevelfailed = true;

            youLose.SetActive(true);

            if (!isAdsShown)
            {
                isAdsShown = true;


                admob_mannager.Instance.ShowInstantiate();
            }

            AudioListener.pause = true;

            Controls.SetActive(false);
            controls2.SetActive(false);
            // With the time scale at 0, deltaTime is 0, so the countdown and any pending Invoke
            // halt.
            Time.timeScale = 0;

        }


    }

    public void RestartGame()
    {

        // Always reloads Level1, whichever scene is current. Time and audio stay frozen across the
        // load unless they are restored here.
        Time.timeScale = 1;
        AudioListener.pause = false;
        SceneManager.LoadScene("Level1");
        admob_mannager.Instance.ShowInstantiate();

    }
    void Win()
    {

        youWin.SetActive(true);
    }

    public void rageFull()
    {
        rageSlider.value = 100;
    }

   /// <summary>
   /// Toggles flight on each call, with isFlying recording the mode; entering hides all four magic
   /// buttons and the ground controls and shows flyUp and flyDown.
   /// </summary>
   public void flyFunction()
    {

        if(!isFlying)
        {

            Debug.Log("sakadask");
            MagicDetectButton1.SetActive(false);
            MagicDetectButton2.SetActive(false);
            MagicDetectButton3.SetActive(false);
            MagicDetectButton4.SetActive(false);
            Jump.SetActive(false);
            Punch.SetActive(false);
            Kick.SetActive(false);
            spinnerButton.SetActive(false);
            flyUp.SetActive(true);
            flyDown.SetActive(true);

            playerScript.flying = true;
            anim.SetBool("Fly", true);
            post.vignette.enabled = true;

            isFlying = true;
            Debug.Log("Flying End Mode....");

        }
        else
        {
            playerScript.flying = false;

            // Leaving flight brings back Jump, Punch, Kick and the spinner, but only magic buttons
            // 2 and 4.
            MagicDetectButton1.SetActive(false);
            MagicDetectButton2.SetActive(true);
            MagicDetectButton3.SetActive(false);
            MagicDetectButton4.SetActive(true);
            Jump.SetActive(true);
            Punch.SetActive(true);
            spinnerButton.SetActive(true);
            Kick.SetActive(true);
            flyUp.SetActive(false);
            flyDown.SetActive(false);
            anim.SetBool("Fly", false);
            post.vignette.enabled = false;

            isFlying = false;
        }

		
	}
	/// <summary>
	/// Plays the completion sound, shows youWin and freezes time; the interstitial is skipped if
	/// the loss path already showed one.
	/// </summary>
	public void won()
	{

        AudioManager._Instance.levelCompleteSound();

		youWin.SetActive (true);
		Time.timeScale = 0;

        if (!isAdsShown)
        {
            isAdsShown = true;



            admob_mannager.Instance.ShowInstantiate();
        }
        
    }

}
