using UnityEngine;

public class bikeHandAnim : MonoBehaviour {

	// assigns the bike hand anim to the game class
	void OnEnable () {
		// Each enabled hand model becomes the one the game drives, replacing the earlier
		// reference.
		Root.ins.game.handAnim = transform.GetComponent<Animation> ();
	}
}
