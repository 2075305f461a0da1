// Stand-in for the Google VR SDK: GvrViewer keeps its settings, turns the tracked head back to
// straight ahead on Recenter and raises OnTrigger when the host reports a Cardboard tap; GvrHead
// marks the tracked head, whose rotation the host sets.
using System;
using UnityEngine;

public class GvrViewer : MonoBehaviour
{
	public bool VRModeEnabled;
	public float StereoScreenScale = 1;
	public event Action OnTrigger;

	public void Recenter()
	{
		GvrHead head = FindObjectOfType<GvrHead>();
		if (head != null) head.transform.localRotation = Quaternion.identity;
	}

	// Called by the host for a tap on the Cardboard trigger.
	public void Tap()
	{
		if (OnTrigger != null) OnTrigger();
	}
}

public class GvrHead : MonoBehaviour { }
