using UnityEngine;
using System.Collections;

/// <summary>
/// The start countdown: shows its children one at a time, each for the given seconds, then hides them.
/// </summary>
public class setactivechild : MonoBehaviour {

	public static setactivechild instance;

	void Awake(){
		instance = this;
	}

	public void startScript(float seconds){
		reset();
		StartCoroutine(showChildren(seconds));
	}

	IEnumerator showChildren(float seconds){
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(true);
			yield return new WaitForSeconds(seconds);
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	public void reset(){
		StopAllCoroutines();
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
