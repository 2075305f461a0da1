/*
 * On trigger or collision entry, as the flags allow, makes this object's box collider solid and
 * its rigidbody non-kinematic, then stops the character's bike.
 */
using UnityEngine;

public class collisionMessenger : MonoBehaviour {
	
	public bool onCollision;
	public bool onTrigger;
	public string lookForTag;
	
	public LayerMask layerMask;
	
	void OnTriggerEnter() {
		if(onTrigger){
			action();
		}
	}
	
	void OnCollisionEnter() {
		if(onCollision){
			action();
		}
	}

	void action(){
		
		print ("AH!");
		
		// Both components must be on this object, or the lookup yields null and the assignment
		// throws.
		GetComponent<BoxCollider>().isTrigger = false;
		GetComponent<Rigidbody>().isKinematic = false;
		
		Root.ins.character.stopBike(false);
	}
}
