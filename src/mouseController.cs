/*
 * Turns mouse motion into head input on Controller.js_head: Left Control steers x and y, Left Alt
 * steers z, and Space fires btn_a_pressed. Each frame compares the pointer with the position
 * stored in lastPosition at the end of the previous Update.
 */
using UnityEngine;

public class mouseController : MonoBehaviour {


	public controller Controller;

	public float mouseSnsitivity = 10;
	public float zmouseSnsitivity = 10;

	
    private Vector3 lastPosition = Vector3.zero;
    
	void Update () {
        if(Input.GetKey(KeyCode.LeftControl)){
            if (lastPosition.x < Input.mousePosition.x) {
                // Lerp from x toward x+1 with t = deltaTime*sensitivity adds t per moving frame:
                // at 60 fps and 10 that is about 0.17, and Mathf.Lerp caps the step at 1.
                Controller.js_head.x = Mathf.Lerp(Controller.js_head.x, Controller.js_head.x + 1, Time.deltaTime * mouseSnsitivity);
            }else if (lastPosition.x > Input.mousePosition.x) {
                Controller.js_head.x = Mathf.Lerp(Controller.js_head.x, Controller.js_head.x - 1, Time.deltaTime * mouseSnsitivity);
            }else {
                Controller.js_head.x = Mathf.Lerp(Controller.js_head.x, Controller.js_head.x, Time.deltaTime * (mouseSnsitivity * .1f));
            }

            // Vertical is inverted: moving the pointer down raises y.
            if (lastPosition.y > Input.mousePosition.y) {
                Controller.js_head.y = Mathf.Lerp(Controller.js_head.y, Controller.js_head.y + 1, Time.deltaTime * mouseSnsitivity);
            }else if (lastPosition.y < Input.mousePosition.y) {
                Controller.js_head.y = Mathf.Lerp(Controller.js_head.y, Controller.js_head.y - 1, Time.deltaTime * mouseSnsitivity);
            }else {
                Controller.js_head.y = Mathf.Lerp(Controller.js_head.y, Controller.js_head.y, Time.deltaTime * (mouseSnsitivity * .1f));
            }
            // Runs before the Alt branch, so with both keys held z restarts from zero every frame
            // and gets at most one step.
            Controller.js_head.z = 0f;
        }else{
            Controller.js_head.x = 0;
            Controller.js_head.y = 0;
        }
		
        if(Input.GetKey(KeyCode.LeftAlt)){
			if (lastPosition.x < Input.mousePosition.x) {
				Controller.js_head.z = Mathf.Lerp(Controller.js_head.z, Controller.js_head.z + 1, Time.deltaTime * zmouseSnsitivity);
			}else if (lastPosition.x > Input.mousePosition.x) {
				Controller.js_head.z = Mathf.Lerp(Controller.js_head.z, Controller.js_head.z - 1, Time.deltaTime * zmouseSnsitivity);
			}else {
				Controller.js_head.z = Mathf.Lerp(Controller.js_head.z, Controller.js_head.z, Time.deltaTime * (zmouseSnsitivity * .1f));
			}
		}else{
			// Without Alt, z eases toward zero at a tenth of the rate: with zmouseSnsitivity 10 at
			// 50 fps, t is 0.02, removing 2% of z per frame.
			Controller.js_head.z = Mathf.Lerp(Controller.js_head.z, 0f, Time.deltaTime * (zmouseSnsitivity * .1f));
		}
        
        if(Input.GetKeyDown(KeyCode.Space)){
            Controller.btn_a_pressed();
		}

        // Stored after all comparisons, so the next frame measures motion against this one; the
        // first frame compares against the zero vector.
        lastPosition = Input.mousePosition;
	}
}
