/*
 * Shows each image in turn over a black background, then starts fading the background, switches to
 * the garage and destroys the splash object.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

	[System.Serializable]
	public struct image{
		public tk2dSprite sprite;
		public float fadeTime;
		public float persistTime;
	}

	public image[] images;
	public tk2dSprite bg;	
	public bool skip;

	IEnumerator Start () {

		// skip is reset before it is read, so the sequence runs whatever the inspector holds.
		skip = false;

		if(!skip){
			bg.color = new Color(0,0,0,1);
			yield return new WaitForSeconds(0.1f);

			for (int i = 0; i < images.Length; i++) {
				Root.ins.animations.fadeIn(images[i].sprite, images[i].fadeTime);

				yield return new WaitForSeconds(images[i].persistTime);
				Root.ins.animations.fadeOut(images[i].sprite, images[i].fadeTime);

				// Each image takes persistTime plus fadeTime plus 0.5 s; for example, 2 s persist
				// with a 1 s fade gives 3.5 s.
				yield return new WaitForSeconds(images[i].fadeTime + 0.5f);
			}	

			// The 2 s fade is started but not awaited before moving to the garage.
			Root.ins.animations.fadeOut(bg, 2);
		}

		GameManager.ins.gotoGarage();
		Destroy(this.gameObject);
	}
}
