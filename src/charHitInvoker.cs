/*
 * Raises bikeHit when a collider with the character tag enters this trigger. An object named
 * "stop" also raises it for the traffic and roadside tags.
 */
using UnityEngine;

public class charHitInvoker : MonoBehaviour {

	public UnityEngine.Events.UnityEvent bikeHit;

	void OnTriggerEnter(Collider other) {

		// This tests this object's own name, not the other collider's.
		if(name == "stop"){
			if (other.tag.Equals("trafficVehicleBack") || other.tag.Equals("trafficVehicleFront") 
			    || other.tag.Equals("traffic") || other.tag.Equals("RoadSideCollider")) {
				
				bikeHit.Invoke();					
				return;
			}			
		}

		if (other.tag.Equals("character")) {			
			bikeHit.Invoke();
		}
     }
 }
