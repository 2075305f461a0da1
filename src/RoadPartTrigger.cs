/*
 * Passes character contacts to bikeHit, first recording the parent as the current path component
 * when the trigger is named randomizerTrigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class RoadPartTrigger : MonoBehaviour {
	
	public UnityEvent bikeHit;
	
	void OnTriggerEnter(Collider other) {
		
		if(other.tag.Equals("character")){
			
			if(name == "randomizerTrigger"){
				Root.ins.game.currentPathComponent = transform.parent.gameObject;
			}
			
			bikeHit.Invoke();
			
		}
		
	}


}
