/*
 * Publishes itself as instance. On each followPlayer call, it copies the parent's position and
 * each flagged raw quaternion component, keeping the other components from its own rotation at
 * Awake.
 */
using UnityEngine;

public class rotFollow : MonoBehaviour {

	public static rotFollow instance;
	
	public Transform parent;
	
	private float xr;
	private float yr;
	private float zr;
	private float wr;
	
	public bool x;
	public bool y;
	public bool z;
	public bool w;
	
	void Awake () {
		// If several exist, the last one to wake becomes the instance.
		instance = this;
		xr = transform.rotation.x;
		yr = transform.rotation.y;
		zr = transform.rotation.z;
		wr = transform.rotation.w;
	}


	public void followPlayer () {

		if(x){
			xr = parent.rotation.x;
		}
		if(y){
			yr = parent.rotation.y;
		}
		if(z){
			zr = parent.rotation.z;
		}
		if(w){
			wr = parent.rotation.w;
		}
		
		transform.rotation = new Quaternion(xr, yr, zr, wr);
		transform.position = parent.position;
	}

}
