/*
 * Rotates this object every frame so it faces target.
 */
using UnityEngine;

public class lookAt : MonoBehaviour {

	public Transform target;

	void Update () {
		transform.LookAt (target);
	}
}
