/*
 * Each frame copies the negated Axis1 into controller.leftAnalog, and raises btn_a once for each
 * new press of any of the first four listed buttons.
 */
using UnityEngine;

public class controllerGamepadBridge : MonoBehaviour {

	public controller Controller;
	public bool axisHeadMovement;
	public float axisSensitivity = 0.1f;
	
	public KeyCode[] buttonsKeyCodes = new KeyCode[]{KeyCode.JoystickButton0,KeyCode.JoystickButton1,KeyCode.JoystickButton2,KeyCode.JoystickButton3};

	void OnEnable () {
		axisHeadMovement = true;
	}
	
	void OnDisable () {
		axisHeadMovement = false;
	}

	void Update(){
		
		Controller.leftAnalog = -Input.GetAxis("Axis1");

		// The count is fixed at 4, so buttonsKeyCodes needs at least four entries; any more are
		// ignored.
		for (int i = 0; i < 4; i++) {
			if (Input.GetKeyDown(buttonsKeyCodes[i])) {
				Controller.btn_a_pressed();
			}
		}
	}
}
