using UnityEngine;
using UnityEngine.Events;

public class disableSelfOnHit : MonoBehaviour {

	public UnityEvent onHit;
	
	void OnTriggerEnter(Collider other) {
		
		if(other.tag.Equals("character")){
			
			onHit.Invoke();
			
		}
		
		//despawns fille that are near traffic limiter
		if(tag == "Fuel" && other.CompareTag("trafficLimiter")) {
			Root.ins.vehiclePool.despawn(transform);
		}
		
		// hides check point for time-trail game
		if(tag == "Check_Point" &&  other.tag.Equals("character")){
			gameObject.SetActive(false);
		}
	}
}
