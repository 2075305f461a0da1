using UnityEngine;

/// <summary>
/// Empty component, probably used only as a marker in the scene.
/// </summary>
public class RoadPartReferenceHolder : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
