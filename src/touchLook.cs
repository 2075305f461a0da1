/*
 * When alive, polls the first touch about every 0.016 s and turns target by the drag since the
 * last poll. Horizontal drag changes yaw and vertical drag changes pitch with its sign flipped,
 * each scaled by moveSensitivity. Lifting the finger clears the reference point. recenter copies
 * pitch and yaw from recenterTarget and zeroes roll.
 */
using UnityEngine;
using System.Collections;

public class touchLook: MonoBehaviour 
{
	public Transform target;
	public Transform recenterTarget;
	
	public bool alive;
	public Touch touch;
	
	public bool editorOnly;
	
	public float touchSensitivity = 0.1f;
	public float moveSensitivity = 0.1f;
	
	bool touching;
	
	Vector2 lastPos,currentPos;
	float xDelta,yDelta;
	
	float xMovement;
	float yMovement;
	
	void Start()
	{
		// Both transforms default to this object, and recenter on itself then only zeroes roll.
		if(target == null)
		{
			target = transform;
		}
		
		if(recenterTarget == null)
		{
			recenterTarget = transform;
		}
		
		// alive is read once here, so setting it later starts nothing.
		if(alive)
		{
			StartCoroutine("getTouch");
		}
	}
	
	IEnumerator getTouch()
	{
		while(true)
		{
			if(Input.touchCount > 0)
			{						
				touch = Input.touches[0];						
				processTouch(touch.position);
			}
			else
			{					
				endTouch();
			}
			yield return new WaitForSeconds(0.016f);
		}
	}
	
	void processTouch(Vector2 pos)
	{
		touching = true;	
		
		currentPos = pos;
		
		// Vector2.zero means there is no previous point, so the first sample of a touch gives zero
		// delta. A touch at exactly (0,0) also looks fresh.
		if(lastPos == Vector2.zero){
			lastPos = currentPos;
		}
		
		xDelta = currentPos.x - lastPos.x;
		yDelta = currentPos.y - lastPos.y;
		
		xMovement = moveSensitivity * xDelta;
		// A 20 pixel upward drag with a sensitivity of 0.1 gives yDelta 20 and a pitch change of
		// -2 degrees.
		yMovement = -moveSensitivity * yDelta;	
		
		// Deltas within touchSensitivity pixels either way cause no turn.
		if(xDelta > touchSensitivity){
			target.localEulerAngles += new Vector3(0,xMovement,0);
		}
		else if(xDelta < -touchSensitivity){
			target.localEulerAngles += new Vector3(0,xMovement,0);
		}
		
		if(yDelta > touchSensitivity){
			target.localEulerAngles += new Vector3(yMovement,0,0);
		}
		else if(yDelta < -touchSensitivity){
			target.localEulerAngles += new Vector3(yMovement,0,0);
		}
		
		lastPos = pos;
		
	}
	
	void endTouch()
	{
		if(!touching) return;
		
		touching = false;
		
		lastPos = Vector2.zero;
	}
	
	public void recenter()
	{
		target.eulerAngles = new Vector3(recenterTarget.eulerAngles.x,recenterTarget.eulerAngles.y,0);
	}
}
