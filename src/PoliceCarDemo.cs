/*
 * Plays the police van intro with its two tyre animations and a siren muted per the game sound
 * setting, while flashing the lens flare blue and red each second. After half the clip it stops
 * the animations. After another third it hands over to the police event's makePoliceFollow and
 * stops all its coroutines, which also ends the flashing.
 */
using UnityEngine;
using System.Collections;

public class PoliceCarDemo : MonoBehaviour {
	public static PoliceCarDemo instance;
	public Animation PoliceVan;
	public Animation tyre1;
	public Animation tyre2;
	Vector3 defaultPostion;
	public Transform tranformPostion;
	float animLength;
	public LensFlare flashLight;
	public AudioSource audioSiren;
	void Awake(){
		instance = this;
		defaultPostion = tranformPostion.localPosition;
	}

	public void start()
	{
		if(!Root.ins.audioHandler.playeGamePlaySound){
			audioSiren.mute = true;
		}
		else
			audioSiren.mute = false;
		PoliceVan.Play();
		tyre1.Play();
		tyre2.Play();
		animLength = PoliceVan.GetClip("PoliceVan").length;
		StartCoroutine("PoliceVanStart");
		StartCoroutine("lightingEffect");
	}


	void OnEnable(){
		// Restores the captured position each time the object is enabled.
		tranformPostion.localPosition = defaultPostion;
		}
	IEnumerator lightingEffect(){
		flashLight.brightness = 0.55f;
		while(true){
			flashLight.color = Color.blue;
			yield return new WaitForSeconds(1);
			flashLight.color = Color.red;
			yield return new WaitForSeconds(1);
		}
	}
	IEnumerator PoliceVanStart(){
		// Example: a 6 s clip stops at 3 s and hands over at 5 s.
		yield return new WaitForSeconds(animLength/2);
		stopAnim();
		yield return new WaitForSeconds(animLength/3);
		Root.ins.policeIntatiate.makePoliceFollow();
		StopAllCoroutines();
	}

	public void reSetPoliceVanDemo(){
		StopAllCoroutines();
	}
	public void stopAnim(){
		PoliceVan.Stop();
		tyre1.Stop();
		tyre2.Stop();
	}
}
