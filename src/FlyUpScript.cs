using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Ascent counterpart of FlyDown: while the bound UI control is held, tron rises at upSpeed per
/// second until its local y reaches 40.
/// </summary>
public class FlyUpScript : MonoBehaviour {

    public bool buttonpressed;
    public Transform tron;
    public float upSpeed = 100f;

	// Use this for initialization
	void Start () {

       
	}
	
	// Update is called once per frame
	void Update () {

        if(buttonpressed)
        {

            // Checked before moving, so tron can end slightly above 40.
            if(tron.localPosition.y < 40)
            {
                tron.Translate(0, upSpeed * Time.deltaTime, 0);


            }




        }

       


    }
    public void buttonpress(BaseEventData args)
    { 

      buttonpressed = true;

     }
    public void buttonpressN(BaseEventData args)
    { 

        buttonpressed = false;

     }

}
