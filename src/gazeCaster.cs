using UnityEngine;

/// <summary>
/// Casts the gaze ray from the camera each frame and tells gaze objects when it meets and leaves them.
/// </summary>
public class gazeCaster : MonoBehaviour {

	public static Transform castPoint;

	gazeInteract current;

	void Awake(){
		castPoint = transform;
	}

	void Update(){
		RaycastHit hit;
		gazeInteract target = null;
		if(Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity, Root.ins.game.e_layerMask)){
			target = hit.collider.GetComponent<gazeInteract>();
		}

		if(target == current){
			return;
		}
		if(current != null){
			current.rayOut();
		}
		current = target;
		if(current != null){
			current.rayHit();
		}
	}
}
