/*
 * Each frame, unless stopped, moves this object onto the parent's position. For each flag set, it
 * copies that raw quaternion component of the parent's rotation, keeping the other components from
 * this object's own rotation at Awake.
 */
using UnityEngine;

public class CamerFollow : MonoBehaviour {

	public Transform parent;

	private float xr;
	private float yr;
	private float zr;
	private float wr;

	public bool x;
	public bool y;
	public bool z;
	public bool w;
	public bool stop;

	void Awake () {
		xr = transform.rotation.x;
		yr = transform.rotation.y;
		zr = transform.rotation.z;
		wr = transform.rotation.w;
	}

	void Update () {
		// Nothing in this class clears stop again, so after stopFollow the object stays where it
		// last was.
		if(stop){
			return;
		}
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

	public void stopFollow(){
		stop = true;
	}
}
