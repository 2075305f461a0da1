using UnityEngine;

public class controllerCardboardBridge : MonoBehaviour {

	public controller Controller;
	public Transform cardboardHead;
	public bool tracking_head;


	bool touched;
	public float t;

	void OnEnable () {
		// Enabling this bridge turns off joystick head steering in controller.
		Controller.tracking_head = true;
		tracking_head = true;
	}
	
	void OnDisable () {
		Controller.tracking_head = false;
		tracking_head = false;
	}

	void Update () {

		if(!tracking_head){
			return;
		}
		
		// Time only builds up while exactly one finger is down.
		if(Input.touchCount == 1){ 			
			touched = true;
			t += 1 * Time.deltaTime;
		}
 
		// Releasing within 0.5 s counts as a trigger press. A longer hold is no press, and the next
		// touch counts from 0 again.
		if(touched && Input.touchCount == 0 && t < 0.5f){ 			
			Controller.btn_trigger = true;
			Controller.btn_a_pressed();
			t = 0;			
			touched = false;
		} else if(Input.touchCount == 0){
			t = 0;
			touched = false;
		}
	}	
	
	void FixedUpdate () {

		if(!tracking_head){
			return;
		}

		Controller.target.rotation = cardboardHead.rotation;
	}
}
