using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Descent control for flight: while the bound UI control is held, it lowers tron at downSpeed per
/// second until its local y reaches -40 or a downward ray of rayheight hits a collider tagged
/// Floor.
/// </summary>
public class FlyDown : MonoBehaviour {

    public bool buttonpressed;
    public Transform tron;
    public bool grounded;
    public Transform groundCheck;
    int layer;
    public float downSpeed = 100f;
    public float rayheight = 2f;

	// Use this for initialization
	void Start () {

        layer = LayerMask.GetMask("Ground");
		
	}
	
	// Update is called once per frame
	void Update ()
    {

        // Reset every frame so grounded reflects only this frame's ray.
        grounded = false;

        RaycastHit hit;
        Ray ray = new Ray(tron.position, Vector3.down);

        Debug.DrawRay(tron.position, Vector3.down * rayheight);

        if(Physics.Raycast(ray, out hit, rayheight))
        {
            if (hit.collider.tag == "Floor")
            {
                grounded = true;
            }

          
        }
       


        if (buttonpressed)
        {

            // The check comes before the move, so the last step can pass -40 by up to one frame's
            // travel.
            if(tron.localPosition.y > -40 && !grounded)
            {
                tron.Translate(0, -downSpeed * Time.deltaTime, 0);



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
