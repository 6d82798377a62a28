/*
 * Lets the user select one object named Cube by tapping it. The EasyTouch tap handler is
 * subscribed while this component is enabled, the previously selected cube gets its fixed default
 * color back, and the newly tapped cube turns red.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class CubeSelect : MonoBehaviour {
	// The target game object
	private GameObject cube;
    
	void OnEnable(){
		EasyTouch.On_SimpleTap += On_SimpleTap;
	}

	void OnDisable(){
		// Removing the handler in both OnDisable and OnDestroy does no harm, because removing a
		// handler that is not subscribed does nothing.
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}

	void OnDestroy(){
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}
        
	// Use this for initialization
	void Start () {
	    cube = null;
	}
    #region Subscribe Easytouch Event

    void On_SimpleTap(Gesture gesture){       
		if (gesture.pickedObject != null){
			// Taps on any other object, or on empty space, leave the current selection unchanged.
			if (gesture.pickedObject.name == "Cube"){
				// Remove the previous select
				ResetColor();
			    cube = gesture.pickedObject;
			    cube.GetComponent<Renderer>().material.color = Color.red;
			}
		}

	}

	void ResetColor(){
		if (cube != null){
			cube.GetComponent<Renderer>().material.color =new Color(0.23529412f,0.56078434f,0.7882353f); 
		}
	}
    #endregion
}
