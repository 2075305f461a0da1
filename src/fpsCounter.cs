/*
 * Once a second, writes the frame rate, the inverse of Unity's smoothed frame time, into a text
 * mesh; a frame time of 0.02 s shows 50.
 */
using UnityEngine;
using System.Collections;

public class fpsCounter : MonoBehaviour {

	private int fps;
	public tk2dTextMesh print;

	IEnumerator Start () {
		while (true) {			
			fps = (int)(1/Time.smoothDeltaTime);
			print.text = " FPS "+fps.ToString();
			yield return new WaitForSeconds(1.0f);
		}
	} 
}
