/*
 * Writes a random integer from 0 to 99 to msg, or prints one.
 */
using UnityEngine;

public class dfgdgf : MonoBehaviour {

	public tk2dTextMesh msg;

	public dfgdgf () {

	}
	public void test () {
		msg.text = Random.Range (0, 100).ToString ();
	}
	public void testEditor () {
		print (Random.Range (0, 100).ToString ());
	}

}
