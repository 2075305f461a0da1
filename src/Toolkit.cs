/*
 * Fades a tk2d sprite's alpha from its current value to zero in steps about 0.033 s apart,
 * optionally deactivating its object at the end.
 */
using UnityEngine;
using System.Collections;

public class Toolkit : MonoBehaviour {

	
	public void fadeOut(tk2dSprite sprite, float length, bool deactivate = false){
		StartCoroutine( fadeout_c(sprite, length, deactivate) );
	}

	IEnumerator fadeout_c (tk2dSprite _sprite, float _length, bool _deactivate){
		Color cachedColor = _sprite.color;
		// Steps equal length times 30; a 0.5 s fade gives 15 steps, the last at i/fr = 1 for alpha
		// 0. A length of 0 runs no step.
		float fr = _length * 30;
		for (int i = 1; i < fr+1; i++) {
			float a = Mathf.Lerp(cachedColor.a, 0f , i/fr);
			_sprite.color = new Color(cachedColor.r, cachedColor.g, cachedColor.b, a);
			yield return new WaitForSeconds(0.033f);
		}
		if(_deactivate){_sprite.gameObject.SetActive(false);}
	}


}
