/*
 * Gives an object gaze behaviour. rayHit starts a focus coroutine, either at once or, with a
 * positive limitDistance, once the gaze caster comes within range. While focused, each tick
 * advances a counter and a loading sprite frame, and the tenth tick fires onFocus. Enter and exit
 * raise their events, set gazed, and add or remove btnClicked on the controller's button A, so
 * button A raises onClick only while gazed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

[AddComponentMenu("Generic Scripts/Gaze Interaction")]
public class gazeInteract : MonoBehaviour {

	
	public bool gazed; 
	[Space()]
	public UnityEvent onGazeEnter; 
	[Space()]
	public UnityEvent onGazeExit; 
	[Space()]
	public UnityEvent onClick; 
	[Space()]
	public UnityEvent onFocus;
	[Space()]
	public float limitDistance; 
	[Space()]
	public tk2dSprite loadingSprite;
    public float interactionTime = 2f;
    /// <summary>
    /// Prefix of the loading frames; on tick 3 the sprite is set to "hb (3)".
    /// </summary>
    public string loadingStyle = "hb";
	
	int gazeTime;
	bool crr;
	bool effectiveFocus;
	
	public void rayHit(){
		
		if(limitDistance <= 0){
			// Started by name so that reset can stop it with StopCoroutine by name.
			StartCoroutine("processRay");
		}else{
			if(Vector3.Distance(gazeCaster.castPoint.position,gameObject.transform.position) < limitDistance){
				StartCoroutine("processRay");
			}else{
				
				StartCoroutine("waitToGetInRange");
			}
		}
	}
	public void rayOut(){
		
		// With no distance limit the exit event always fires; with one it fires only if focus was
		// in effect, which keeps enter and exit paired.
		if(limitDistance <= 0){
			actionOnGazeExit();
			
			reset();
		}else{
			if(effectiveFocus){
				
				actionOnGazeExit();
				
				reset();
			}else{
				reset();
			}
		}
	}
	IEnumerator waitToGetInRange(){
		
		while(true){
			
			if(Vector3.Distance(gazeCaster.castPoint.position,gameObject.transform.position) < limitDistance){
				StartCoroutine("processRay");
				yield break;
			}
			
			yield return new WaitForSeconds(.1f);
		}
	}
	IEnumerator processRay(){
		
		actionOnGazeEnter();
		effectiveFocus = true;
		
		while(true){
			
			// Distance focus
			if(limitDistance > 0){
				// Leaving range during focus raises the exit event and zeroes the counter; coming
				// back raises enter again.
				if(effectiveFocus && Vector3.Distance(gazeCaster.castPoint.position,gameObject.transform.position) > limitDistance){
					
					actionOnGazeExit();
					
					gazeTime = 0;
					effectiveFocus = false;
				}
				
				if(!effectiveFocus && Vector3.Distance(gazeCaster.castPoint.position,gameObject.transform.position) < limitDistance){
					
					actionOnGazeEnter();
					
					effectiveFocus = true;
				}
			}
			//end of distance focus
			
			// Action on focus
			if(effectiveFocus){
				gazeTime++;
                    // The frame number stops at 10, so later ticks keep showing the last frame.
                    SetSprite(loadingStyle+" (" + Mathf.Clamp(gazeTime,0,10) + ")");
				// Checks for exactly 10, so onFocus fires once per focus while the counter keeps
				// rising past it.
				if(gazeTime == 10){
					actionOnFocus();
				}
			}
			//end of action on focus
			
            if (interactionTime > 0)
            {
                // A tick lasts 0.1 times interactionTime. The default of 2 gives 0.2 second ticks,
                // and since the first tick comes at once, onFocus fires after nine waits, at 1.8
                // seconds.
                yield return new WaitForSeconds(.1f * interactionTime);
            }
            else {
                yield return new WaitForSeconds(.1f);
            }
		}
	}
	/// <summary>
	/// Stops both coroutines and returns the counter and loading sprite to their idle state.
	/// </summary>
	void reset(){
		
		StopCoroutine("waitToGetInRange");
		StopCoroutine("processRay");
		
		gazeTime = 0;
		effectiveFocus = false;
		
		SetSprite("tr");
	}
	
	void SetSprite (string name) {
		
		if(loadingSprite == null){
			return;
		}
		
		loadingSprite.SetSprite(name);
	}
	
	public void btnClicked (){
		actionOnClick();
	}
	
	void actionOnFocus(){
		onFocus.Invoke();
	}
	void actionOnClick(){
		onClick.Invoke();
	}
	void actionOnGazeEnter(){
		onGazeEnter.Invoke();
		gazed = true;
		controller.btn_a += btnClicked;
	}
	void actionOnGazeExit(){
		onGazeExit.Invoke();
		gazed = false;
		controller.btn_a -= btnClicked;
	}
}
