using UnityEngine;

// needs to be attached to objects that have a "isTrigger" enabled collider

public class EventTrigger : MonoBehaviour {

	public bool starts, ends;

	public Transform event_transform;

	void Awake(){
		// if it's not specified use the parent object by default
		if(event_transform == null) {
			event_transform = transform.parent;
		}
	}

	void OnTriggerEnter(Collider other) {
		// if colliding object has a tag of player
		if (other.tag == Root.ins.character.tag) {
			// sends a message to the event object attached to this trigger
			if(ends) { // triggers making events end, on contact
				event_transform.SendMessage("StopEvent");
			} else { // triggers making events start, on contact
				// Any trigger without ends starts its event on entry, plain ones included; starts
				// is not checked here.
				event_transform.SendMessage("StartEvent");
			}

		}
	}

	void OnTriggerExit(Collider other) {

		// Only plain triggers, with neither flag set, stop the event on exit.
		if (other.tag == Root.ins.character.tag && !starts && !ends) {
			// triggers stop events by default
			event_transform.SendMessage("StopEvent");
		}
	}
}
