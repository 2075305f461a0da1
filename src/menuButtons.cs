/*
 * The play buttons save the VR choice to PlayerPrefs (1 or 0) before Menu starts the game.
 */
using UnityEngine;

public class menuButtons : MonoBehaviour {

	public void playVR(){
	
		PlayerPrefs.SetInt("Pref_VRmode",1);
		Menu.ins.playGame();
		
	}
	
	public void playNormal(){
	
		PlayerPrefs.SetInt("Pref_VRmode",0);
		Menu.ins.playGame();
	}

	public void reduceBrightness(){
		
		Menu.ins.reduceBrightness();
	}

	public void increaseBrightness(){
	
		Menu.ins.increaseBrightness();
	}
}
