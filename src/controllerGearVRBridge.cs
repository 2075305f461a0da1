using UnityEngine;

/// <summary>
/// Attached as a component but does nothing each frame, so it adds no input of its own.
/// </summary>
public class controllerGearVRBridge : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
