/*
 * In Start, activates each listed object in array order.
 */
using UnityEngine;

public class setActiveOnStart : MonoBehaviour {


	public GameObject[] objects;

	void Start() {
		for (int i = 0; i < objects.Length; i++) {
			objects[i].SetActive(true);
		}
	}
}
