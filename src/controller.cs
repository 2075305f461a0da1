/*
 * Holds shared input state that the bridge scripts write: the static ins, leftAnalog, btn_trigger
 * and js_head. When head tracking is off, each physics step turns target by js_head x and y scaled
 * by moveSensitivity, clamps the pitch, and sets the roll from js_head.z. btn_a_pressed raises the
 * static btn_a event for subscribers.
 */
using UnityEngine;

public class controller : MonoBehaviour{
	
	[Header("Bridges")]
	public GameObject[] bridges;
	public int activeBridge;
	
	[Header("Controls")]
	public static controller ins;	
	public float leftAnalog;	
	public joystick js_head;
	public bool btn_trigger;
	
	public bool tracking_head;
		
	public Transform target;
	public Transform recenterTarget;
	
	public float moveSensitivity = 0.1f;
	
	float xMovement;
	float yMovement;
	float zMovement;
	
	float js_head_thresdhold = 0;
	
	private int upperLimit = 300;
	private int lowerLimit = 80;
	
	[System.Serializable]
	public struct joystick{
		public float x;
		public float y;
		public float z;
	}

	public static event System.Action btn_a;	

	public void switchBridge(int _index){
		for (int i = 0; i < bridges.Length; i++) {
			bridges[i].SetActive(false);
		}
		// _index must be within bridges. All bridges are deactivated first, so exactly one ends up
		// active.
		bridges[_index].SetActive(true);
	}
	
	void Start(){
		ins = this;
	}

	void FixedUpdate () {

		// A head-tracking bridge sets this flag and writes target's rotation itself, so joystick
		// look is skipped.
		if(tracking_head){
			return;
		}

		xMovement = moveSensitivity * js_head.x;
		yMovement = moveSensitivity * js_head.y;
		
		zMovement = js_head.z;
		
		//limits for ups and downs
		if(target.localEulerAngles.x > lowerLimit){
			if(target.localEulerAngles.x < 90 ){
				target.localEulerAngles = new Vector3( lowerLimit-5 ,target.localEulerAngles.y,0);
				yMovement = 0;
			}
		}
		
		if(target.localEulerAngles.x < upperLimit){
			if(target.localEulerAngles.x > 270 ){
				target.localEulerAngles = new Vector3( upperLimit+5 , target.localEulerAngles.y, 0);
				yMovement = 0;
			}
		}
		
		// With the threshold at 0, one branch always applies the same yaw; the split only matters
		// for a raised threshold.
		if(js_head.x >= js_head_thresdhold){
			target.localEulerAngles += new Vector3(0,xMovement,0);
		}
		else if(js_head.x <= -js_head_thresdhold){
			target.localEulerAngles += new Vector3(0,xMovement,0);
		}
		
		if(js_head.y >= js_head_thresdhold){
			target.localEulerAngles += new Vector3 (yMovement,0,0);
		}
		else if(js_head.y <= -js_head_thresdhold){
			target.localEulerAngles += new Vector3(yMovement,0,0);
		}
		
		// Roll is replaced outright by js_head.z, not added.
		target.localEulerAngles = new Vector3(target.localEulerAngles.x,target.localEulerAngles.y,zMovement);		
	}

	public void btn_a_pressed(){
		// The null check avoids an exception when no handler is subscribed.
		if(btn_a != null){btn_a();}
	}
}
