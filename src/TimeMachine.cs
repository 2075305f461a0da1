/*
 * Runs two separate once-a-second coroutines. clock_c counts seconds, and minutes every 60, while
 * running is true. timer loads a counter from PlayerPrefs, then increments and saves it every
 * second with wraparound.
 */
using UnityEngine;
using System.Collections;

public class TimeMachine : MonoBehaviour {

	public int secondsPassed;
	public int minutesPassed;
	public int hoursPassed;

	public bool running;

	public int t;

	void Start(){
		start();		
		startTimer();
	}

	public void start(){
		running = true;
		StartCoroutine("clock_c");
	}

	public void pause(){
		running = false;
	}
	public void resume(){
		running = true;	
	}
	public void stop(){
		// StopCoroutine by name stops the clock started by name in start; pause only skips
		// counting.
		StopCoroutine("clock_c");
		running = false;
	}

	IEnumerator clock_c(){
		while(true){
			if(running){
				secondsPassed ++;
				// secondsPassed is never reset, so a minute is added each time the total reaches
				// 60, 120 and so on.
				if(secondsPassed%60 == 0){
					minutesPassed ++;	
				}
			}
			yield return new WaitForSeconds(1);
		}
	}

	private void startTimer(){
				
		t = PlayerPrefs.GetInt("timer_stored");
		StartCoroutine("timer");
	}

	IEnumerator timer(){

		while(true){

			// The check runs before the increment: 90 becomes 91, and 91 becomes 0 then 1, so the
			// stored values cycle 1 to 91.
			if (t > 90) {
				t = 0;
			}

			t ++;
			PlayerPrefs.SetInt("timer_stored",t);
			yield return new WaitForSeconds(1);
		}
	}

	private void stopTimer(){
	}
}
