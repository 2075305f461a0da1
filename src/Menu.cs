using UnityEngine;

/// <summary>
/// Main menu: starts the game with the stored VR choice and moves the stored screen brightness.
/// </summary>
public class Menu : MonoBehaviour {

	public static Menu ins;

	void Awake(){
		ins = this;
	}

	public void playGame(){
		GameManager.ins.StartGame();
	}

	public void reduceBrightness(){
		changeBrightness(-10);
	}

	public void increaseBrightness(){
		changeBrightness(10);
	}

	// Unset brightness counts as full, 100.
	void changeBrightness(int change){
		int brightness = PlayerPrefs.HasKey("Pref_ScreenBrightness") ? PlayerPrefs.GetInt("Pref_ScreenBrightness") : 100;
		brightness = Mathf.Clamp(brightness + change, 0, 100);
		PlayerPrefs.SetInt("Pref_ScreenBrightness", brightness);
		GameManager.ins.StartCoroutine("setBrightness", brightness);
	}
}
