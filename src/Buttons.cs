using UnityEngine;

/// <summary>
/// The gaze buttons; reSet ends the gaze on any that is still gazed.
/// </summary>
public class Buttons : MonoBehaviour {

	public gazeInteract[] buttons;

	public void reSet(){
		for (int i = 0; i < buttons.Length; i++) {
			if(buttons[i].gazed){
				buttons[i].rayOut();
			}
		}
	}
}
