using UnityEngine;

public class controllerKeyboardBridge : MonoBehaviour {

	public controller Controller;
	
	// Update is called once per frame
	void Update () {

		// A and D set a fixed value while held, so the view turns at a steady rate.
		if (Input.GetKey(KeyCode.A)){
			Controller.js_head.x = -1;
		}else if(Input.GetKey(KeyCode.D)){
			Controller.js_head.x = 1;
		}else{
			// With neither A nor D held, x goes back to 0 on the first frame.
			Controller.js_head.x = 0;
		}
		
		// S is positive and W negative, the reverse of the usual screen-up direction.
		if (Input.GetKey(KeyCode.S)){
			Controller.js_head.y = 1;
		}else if(Input.GetKey(KeyCode.W)){
			Controller.js_head.y = -1;
		} else {
			Controller.js_head.y = 0;
		}

		if(Input.GetKeyDown(KeyCode.Space)){
			Controller.btn_a_pressed();
		}
		
	}
}
