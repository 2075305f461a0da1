/*
 * While enabled, moves the object toward a random point within range of its Awake position on each
 * unfrozen axis, then picks a new point. Each leg takes 200 steps about 0.03 s apart, roughly 6 s.
 */
using UnityEngine;
using System.Collections;

public class wanderer : MonoBehaviour {

	Transform target;
	public float range;
	public bool freezeX;
	public bool freezeY;
	public bool freezeZ;

	float l = 200;

	Vector3 startPos;
	Vector3 initPos;
	Vector3 finPos;

	void Awake () {
		if(target == null){
			target = transform;
		}
		startPos = target.position;
	}

	void OnEnable () {	
		StartCoroutine("wandering");
	}

	void OnDisable () {	
		StopCoroutine("wandering");
	}

	IEnumerator wandering () {
		while(true){

			// Each leg starts from the current position, so re-enabling continues from where it
			// stopped.
			initPos = target.position;

			// A frozen axis targets startPos's value, so an object moved off it slides back during
			// the first leg.
			finPos = startPos + new Vector3(
				range*Random.Range(-1.0f,1.0f) * (freezeX ? 0:1),
				range*Random.Range(-1.0f,1.0f) * (freezeY ? 0:1),
				range*Random.Range(-1.0f,1.0f) * (freezeZ ? 0:1));

			for (int i = 1; i < l+1; i++) {
				// i/l runs from 0.005 to 1, so the last step lands exactly on finPos.
				target.position = Vector3.Lerp(initPos, finPos, i/l*1.0f);
				yield return new WaitForSeconds(.03f);
			}

			yield return null;
		}
	}
}
