/*
 * Shows two kinds of on-screen message, each through shared tweens on Root.ins.animations. Timed
 * messages run through notify, eff_o and eff_c: the sprite slides up 0.1 units and fades in, then
 * the text fades in, and after the given seconds both fade and slide back down. Sticky messages
 * run through stick, eff_s_o, dismissSticky and eff_s_c, and stay up until dismissSticky is
 * called. Each kind keeps its own first-in first-out queue and flag, and a finished close pulls
 * the next queued entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Notifier: MonoBehaviour {

	[Header("Refrences")]
	public tk2dTextMesh textMesh;	
	public tk2dTextMesh textMeshSticky;	

	public tk2dSprite sprite;	
	public tk2dSprite spriteSticky;	

	public tk2dSpriteAnimator animator;
	public tk2dSpriteAnimator animatorSticky;

	public GameObject stickyDismisser;

	Vector3 spriteStartPos;
	Vector3 stickySpriteStartPos;

	[Header("Misc")]
	public List<Notification> queuedNotifs = new List<Notification>();
	public List<Notification> queuedStickies = new List<Notification>();

	public bool notifying;
	public bool stickyUp;
	bool rollingUp;

	void Awake(){
		spriteStartPos = sprite.transform.localPosition;
		stickySpriteStartPos = spriteSticky.transform.localPosition;
	}

	public void notify(string msg, int time = 2){

		// While a message is showing, later ones wait in arrival order, and each keeps its own
		// display time.
		if(notifying){			
			queuedNotifs.Add( new Notification(msg, time));
			return;
		}

		StartCoroutine( eff_o(msg, time) );
		notifying = true;
	}

	IEnumerator eff_o (string _msg, int _time) {

		textMesh.text = _msg;
		Root.ins.animations.fadeIn(sprite, 0.2f);
		Root.ins.animations.move(sprite.transform, spriteStartPos + new Vector3(0, -0.1f,0), spriteStartPos, 0.3f);

		yield return new WaitForSeconds(0.1f);
		Root.ins.animations.fadeIn(textMesh, 0.6f);

		// The wait counts from after the 0.1 s lead-in, so the default of 2 keeps the message up
		// about 2.1 s before closing starts.
		yield return new WaitForSeconds(_time);
		dismiss();
	}

	public void dismiss(){		
		StartCoroutine("eff_c");
	}

	IEnumerator eff_c () {
		Root.ins.animations.move(sprite.transform, spriteStartPos, spriteStartPos + new Vector3(0, -0.1f,0), 0.3f);
		Root.ins.animations.fadeOut(textMesh, 0.2f);
		Root.ins.animations.fadeOut(sprite, 0.2f);

		yield return new WaitForSeconds(0.4f);
		// The flag is cleared before dequeuing so that the notify call below starts the next
		// message instead of queueing it again.
		notifying  = false;

		if(queuedNotifs.Count > 0){
			string tempString 	= queuedNotifs[0].msg;
			int tempInt 		= queuedNotifs[0].time;
			queuedNotifs.RemoveAt(0);
			notify(tempString, tempInt); 
		}
	}

	public void stick(string msg){

		if(stickyUp){			
			// Sticky entries store time 0 because a sticky stays up until dismissSticky, not for a
			// set time.
			queuedStickies.Add( new Notification(msg, 0));
			return;
		}

		StartCoroutine( eff_s_o(msg));
		stickyUp = true;
	}

	IEnumerator eff_s_o (string _msg) {

		rollingUp = true;
		stickyDismisser.SetActive(true);

		textMeshSticky.text = _msg;
		Root.ins.animations.fadeIn(spriteSticky, 0.1f);
		Root.ins.animations.move(spriteSticky.transform, stickySpriteStartPos + new Vector3(0, -0.1f,0), stickySpriteStartPos, 0.3f);

		yield return new WaitForSeconds(0.1f);
		Root.ins.animations.fadeIn(textMeshSticky, 0.5f);

		yield return new WaitForSeconds(0.5f);

		rollingUp = false;
	}

	public void dismissSticky(){	

		// A dismiss request made while a timed message is showing is dropped, not deferred.
		if(notifying){return ;}

		rollingUp = false;
		StartCoroutine("eff_s_c");
	}

	IEnumerator eff_s_c () {
		stickyDismisser.SetActive(false);
		Root.ins.animations.move(spriteSticky.transform, stickySpriteStartPos, stickySpriteStartPos + new Vector3(0, -0.1f,0), 0.3f);
		Root.ins.animations.fadeOut(textMeshSticky, 0.2f);
		Root.ins.animations.fadeOut(spriteSticky, 0.2f);

		yield return new WaitForSeconds(0.4f);
		// The flag is cleared first so that stick below shows the next entry rather than
		// re-queueing it.
		stickyUp  = false;

		if(queuedStickies.Count > 0){
			string tempString 	= queuedStickies[0].msg;
			int tempInt 		= queuedStickies[0].time;
			queuedStickies.RemoveAt(0);
			stick(tempString); 
		}
	}

	public struct Notification{
		public string msg;
		public int time;
		
		public Notification(string _msg, int _time){
			msg = _msg;
			time = _time;
		}
	}
}
