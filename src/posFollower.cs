/*
 * Each physics step moves a tenth of the remaining distance toward the parent, easing in behind
 * it.
 */
using UnityEngine;

public class posFollower : MonoBehaviour {

	public Transform parent;
	
	void FixedUpdate () {
		transform.position = Vector3.Lerp(transform.position, parent.position, 0.1f);
	}
}
