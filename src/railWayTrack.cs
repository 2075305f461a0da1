/*
 * Runs a crossing's barrier animation and sound. Enabling it sets mute from the gameplay sound
 * setting and briefly plays the barriers before stopping them. startRail sets mute again, plays
 * the barriers and turns on the back trigger.
 */
using UnityEngine;
using System.Collections;

public class railWayTrack : MonoBehaviour {

	public Animation railBarricates;
	public GameObject backTrigger;

	public AudioSource audio,railAudio;

	public void startRail(){
		
		if(!Root.ins.audioHandler.playeGamePlaySound){
			audio.mute =true;
			railAudio.mute = true;
			
		}else{
			audio.mute = false;
			railAudio.mute = false;
			
		}
		
		if(!Root.ins.audioHandler.playeGamePlaySound ){
			audio.mute = true;
		}else{
			audio.mute = false;
		}
		
		railBarricates.Play ();
		backTrigger.SetActive(true);
	}
	
	
	void OnEnable(){
		if(!Root.ins.audioHandler.playeGamePlaySound){
			audio.mute =true;
			railAudio.mute = true;
			
		}else{
			audio.mute = false;
			railAudio.mute = true;
			
		}
		railBarricates.Play ();
		StartCoroutine(stopTheAnim ());

	}		
	
	IEnumerator stopTheAnim(){
		yield return new WaitForSeconds(0.01f);
		railBarricates.Stop();
		
	}
}
