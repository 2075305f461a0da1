using UnityEngine;

public class EventHelper : MonoBehaviour {

	public bool eventCompleted;
	
	public bool replayable; // a event is replayable when it can be re-activated after the event finishes

	public Transform[] triggers; // they gameObject that will fire the Event, triggers will be managed by the code

	// Sets all the child gameObjects (indexed in the triggers array) to false (deactivates them)
	void Start(){
		foreach (Transform child in triggers) {
			child.gameObject.SetActive(false);
		}
	}

	// This method will toggle the specified number of triggers (indexes are 0 based)
	// specify all indexes of the triggers you want to activate, all indexes not in the array passed will be deactivated

	public void triggersNeeded (int[] indexes) {

		// deactivate all triggers
		foreach (Transform child in triggers) {
			// All triggers go off first, so only listed ones stay active; null leaves every
			// trigger off.
			child.gameObject.SetActive(false);
		}
			
		// activate specified triggers
		if(indexes != null) {
			foreach (int index in indexes) {
				// An out-of-range index throws after the others are already off.
				triggers[index].gameObject.SetActive(true);
			}
		}
	}
}
