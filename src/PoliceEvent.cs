/*
 * Escalates police pursuit through star levels on a 30-second timer. start clears the flags and
 * starts the timer. Each time it expires, starsUpgrade activates police with the settings for the
 * current level and advances the level, unless the game is in time-trail mode or police are
 * already active. Nitro or an active checkpoint postpones the upgrade by restarting the timer.
 * Level four runs a second time trail instead, which timeTrailOff ends after 40 s. eventStopped
 * and stopPolice clear the pursuit flags.
 */
using UnityEngine;
using System.Collections;

public class PoliceEvent : MonoBehaviour {

	[HideInInspector]
	public bool policeActivated,policeStation,policeFollwoing,canGoForward,dualAttack,barricates,timeTrail;

	
	/// <summary>
	/// closeCallsLimit is set per level in starsUpgrade.
	/// </summary>
	[HideInInspector]
    public int closeCalls,closeCallsLimit = 3,bikeAudioIndex = 1;

	public GameObject policeVanInstance,policeVanInstanceduo;
	Stars stars;
	public enum Stars{zero,one,two,three,four}

	public void start(){
		bikeAudioIndex = 1;
		stars = Stars.zero;
		closeCalls = 0;
		policeActivated = false;
		policeStation = false;
		policeFollwoing = false;
		canGoForward = false;
		barricates = false;
		dualAttack = false;
		StartCoroutine("startTimer");
	}

	IEnumerator startTimer(){
		yield return new WaitForSeconds(30);
		closeCalls = 0;
		starsUpgrade();
	}

	public void starsUpgrade(){
		if(Root.ins.game.mode == GameManager.gameMode.timeTrail)
		return;
		if(policeActivated || timeTrail)
		return;
		// Postpones by another 30 s instead of upgrading now.
		if(Root.ins.Bike.bikeState == Bike.bikeStates.Nitro || RoadManager.instance.checkPointStartBool){
			StartCoroutine("startTimer");
			return;
		}
			
		// Cancels any pending startTimer, so only one upgrade can be queued.
		StopAllCoroutines();
		switch(stars){
			case Stars.zero:
			closeCallsLimit = 3;
			canGoForward = false;
			makePoliceActive();
			// Two independent rolls: level three with chance 1/3, level two with 2/9, otherwise
			// level one with 4/9.
			if(Random.Range(0,3) == 1){
				stars = Stars.three;
			}
			else if(Random.Range(0,3) == 1){
				stars = Stars.two;
			}
			else
			stars = Stars.one;
			break;
			case Stars.one:
			closeCallsLimit = 3;
			canGoForward = true;
			stars = Stars.two;
			makePoliceActive();
			break;
			case Stars.two:
			closeCallsLimit = 4;
			canGoForward = false;
			dualAttack = true;
			makePoliceActive();
			stars = Stars.three;
			break;
			case Stars.three:
			makePoliceActive();
			closeCallsLimit = 4;
			barricates = true;
			canGoForward = false;
			dualAttack = false;
			stars = Stars.four;
			break;
			case Stars.four:
			// Level four runs time trail 2 on the Bike instead of activating police, and clears
			// every pursuit flag.
			timeTrail = true;
			StartCoroutine(Root.ins.Bike.timeTrailEvent(Root.ins.timeTrailTwoText,2));
			Root.ins.game.itemCollected = 0;
			Root.ins.game.collectibleItem1 = true;
			policeActivated = false;
			policeStation = false;
			policeFollwoing = false;
			canGoForward = false;
			barricates = false;
			dualAttack = false;
			break;
		}
		
	}

    /// <summary>
    /// After 40 s, drops back to level one, raises topSpeed by 20 and restarts the timer. Fewer
    /// than 4 collected items means a hit and a fail text that stays on screen.
    /// </summary>
    public IEnumerator timeTrailOff() {
		yield return new WaitForSeconds(40);
		timeTrail = false;
		Root.ins.game.collectibleItem1 = false;
		stars = Stars.one;
		Root.ins.Bike.topSpeed += 20;
		StartCoroutine("startTimer");
		if(Root.ins.game.itemCollected < 4){
		Root.ins.character.Hit(false,6);
		StartCoroutine(Root.ins.Bike.inGameTextDisplay(Root.ins.timeTrailTwoDieText,true,false,1,1));
		}
		else{
		StartCoroutine(Root.ins.Bike.inGameTextDisplay("Time Trail Completed",true,true,1,1));
		}
    }

    public void collectAbleItem() {
        Root.ins.game.itemCollected++;
    }

	public void makePoliceActive()
	{
		policeActivated = true;
		policeStation = true;
	}
	public void stopPolice(){
		timeTrail = false;
		policeActivated = false;
		policeStation = false;
		policeFollwoing = false;
		canGoForward = false;
		dualAttack = false;
		closeCalls = 0;
		StopAllCoroutines();
		policeVanInstance.SetActive(false);
		policeVanInstanceduo.SetActive(false);
	}
    /// <summary>
    /// Clears the pursuit, restarts the 30 s timer and disables the van after 4 s.
    /// </summary>
    public void eventStopped(){
		StartCoroutine("startTimer");
		policeActivated = false;
        policeStation = false;
        policeFollwoing = false;
		dualAttack = false;
		closeCalls = 0;
        StartCoroutine(Root.ins.game.disableSelf(policeVanInstance.gameObject, 4));
        
    }
	
	/// <summary>
	/// No van at level four; the second van appears only while dualAttack is set.
	/// </summary>
	public void makePoliceFollow(){
		if(stars == Stars.four)
		return;
        policeVanInstance.SetActive(true);
        if (dualAttack) {
            policeVanInstanceduo.SetActive(true);
        }

    }

   
}
