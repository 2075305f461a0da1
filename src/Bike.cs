/*
 * Drives the bike by moving the character transform forward in LateUpdate at a speed that steps up
 * toward topSpeed, and keeps the speed readout, dust particles and first-run tutorial prompts in
 * step with it. Speed is set from several entry points (start, bikeStartEffect, brakeApply,
 * nitroBoost, roadside triggers), and delayed coroutines such as speedAfterBrake and resetSpeed
 * later restore it, with bikeState deciding which restore still applies. Steering arrives through
 * rotate, which limits tilt while a roadside stopper has set direction. The distance and
 * checkpoint readouts are coroutines that read run, bikeSpeed and RoadManager state. stop halts
 * movement and audio, and reset restores pose, counters and UI. Engine audio is a chain of clips
 * advanced by changeAudioAuto.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bike : MonoBehaviour {
	/// <summary>
	/// distanceCalculate waits distanceCall*100/bikeSpeed seconds per 0.1 km tick, so with 2 and a
	/// speed of 100 each tick takes 2 s.
	/// </summary>
	private float distanceCall=2f;
	public string lookForTag;
	/// <summary>
	/// Index into bikeSound where changeAudioAuto starts its chain; set by bikeAudioHandle.
	/// </summary>
	private int bikeSoundIndex=1;
	private Transform bikeTransform, charTransform;
	public Bike.bikeStates bikeState;
	public Transform headParent,rayCastPoint,roatationController;
	/// <summary>
	/// Set by the StoperLeft/StoperRight triggers; rotate uses it to force tilt away from that
	/// side.
	/// </summary>
	public ristrictDirection direction;
	/// <summary>
	/// run gates LateUpdate and distanceCalculate; jump and delay guard the jump setup/reset pair;
	/// tutStart enables the tutorial checks in LateUpdate.
	/// </summary>
	private bool run,jump,delay,tutStart;
	/// <summary>
	/// Frames counted while running, compared against thr for the speed ramp.
	/// </summary>
	private int bikeRideTime;

	private Rigidbody rgbd;
	/// <summary>
	/// Frame count at which the next acceleration step is due; it advances by 70 per step.
	/// </summary>
	private int thr;
	/// <summary>
	/// Displayed speed, eased toward bikeSpeed a few units per frame rather than jumping.
	/// </summary>
	private int speedShowInt;
	public float distanceThisFrame;
    public Vector3 prevPos;
	public Vector3 nxtPos;
	public float startSpeed;
	public float topSpeed;
	public float acceleration;
	public float bikeSpeed;
	public float speedAfterBrakeApply;
	public float bikeSensetivty;
	public Vector3 initPos,initRot;
	public Animation bikeAnim;
	public tk2dTextMesh distance;
	public tk2dTextMesh checkPointTimer;
	public tk2dTextMesh speedShow;
	public GameObject jumpCollider;
	public GameObject nitroAnim;
	public GameObject nitroEffectGameObject;
	public GameObject glassCrack;
	public tk2dSprite nitroEffect;
	public AudioClip[] bikeSound;
	public tk2dTextMesh inGameText,inGameTextBigger;
	public ParticleSystem dustParticle;
	private float yBikeCal;
	/// <summary>
	/// X positions of the character that advance the tutorial when crossed; LateUpdate moves them
	/// after the first crossing.
	/// </summary>
	private float tutorialLimit1=3f,tutorialLimit2=-3f;
	void OnTriggerEnter(Collider other)
	{
		if(other.tag==lookForTag){
			action();
		}
        // Any RoadSideCollider drops speed to 30 and adds head shake; only the two named stoppers
        // also set direction.
        if (other.tag.Equals("RoadSideCollider"))
        {
            if (other.name.Equals("StoperLeft"))
            {
                direction = ristrictDirection.Left;
            }
            else if (other.name.Equals("StoperRight"))
            {
                direction = ristrictDirection.Right;
            }
            bikeSpeed = 30;
            Root.ins.chartcterHead._changeShakeIntensity(0.008f);

        }
	}
	/// <summary>
	/// Leaving a roadside collider clears the steering limit, stops the shake and starts the game's
	/// coroutine by name.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if(other.tag.Equals("RoadSideCollider"))
		{
			direction=ristrictDirection.None;
			Root.ins.game.StartCoroutine("_startRideInbetween");
			Root.ins.chartcterHead._changeShakeIntensity(0);
		}
	}
	
	void action(){
        Root.ins.character.Hit(true, 6);
	}

    public enum bikeStates { start, normal, brake, Nitro };
    public enum ristrictDirection { None, Left, Right };
	/// <summary>
	/// Sets the text, fades it in, waits gapInBetween seconds, then fades it out only when fadeOut
	/// is true.
	/// </summary>
	public IEnumerator inGameTextDisplay(string toDisplay=" None ", bool fadeIn = true, bool fadeOut = true,float gapInBetween=2, float timeFadeInOut = 1){
		inGameText.text = toDisplay;
		Root.ins.animations.fadeIn(inGameText,timeFadeInOut);
		yield return new WaitForSeconds(gapInBetween);
		if(fadeOut)
		Root.ins.animations.fadeOut(inGameText,timeFadeInOut,true);		
		yield return null;
	}
	/// <summary>
	/// Shows the text for 3 s and slows to 30, then after 4.5 s and a further 3 s restores topSpeed
	/// with a wheelie. Trail 1 starts the checkpoint countdown; trail 2 also starts the police
	/// timeTrailOff and a local 40-second countdown, both on the Bike held by Root.ins.
	/// </summary>
	public IEnumerator timeTrailEvent(string textToDisplay,int timeTrailNumber=1){
		StartCoroutine(inGameTextDisplay(textToDisplay,true,true,3,1));
		bikeSpeed = 30;
		yield return new WaitForSeconds(4.5f);
		setactivechild.instance.startScript(1);
		yield return new WaitForSeconds(3);
		bikeSpeed = topSpeed;
		StartCoroutine(bikeWheely());
		if(timeTrailNumber == 1){
			StartCoroutine(Root.ins.Bike.startTimer());

		}
		else if (timeTrailNumber == 2){
            StartCoroutine(Root.ins.policeIntatiate.timeTrailOff());
			StartCoroutine(Root.ins.Bike.startTimer(40));
        }

	}
	
	/// <summary>
	/// Caches components. Root.ins.character must already exist here, because LateUpdate moves
	/// charTransform rather than this object.
	/// </summary>
	void Awake() {
		rgbd = gameObject.GetComponent<Rigidbody> ();
		bikeTransform=transform;
		initPos=transform.position;
		charTransform=Root.ins.character.transform;
	}
	public void start(){
		bikeSpeed = 25;
		run = true;
	}
    /// <summary>
    /// A speed of 0 means use startSpeed.
    /// </summary>
    public void bikeStartEffect(int speed=0){
        StartCoroutine(bikeWheely());
        if(speed==0)
        bikeSpeed = startSpeed;
        else
        bikeSpeed = speed;
    }

    private IEnumerator bikeWheely()
    {
        bikeAnim.CrossFade("bikeAcclerate");
        Root.ins.game.changeHandAnim("wheely");
        yield return new WaitForSeconds(2);
        Root.ins.chartcterHead._changeShakeIntensity(0.008f);
        yield return new WaitForSeconds(0.2f);
        Root.ins.chartcterHead._changeShakeIntensity(0);
    }

	void LateUpdate () {
		if (!run)
			return;
		bikeRideTime++;
		// First step fires on frame 1 (thr starts at 0), then at frames 70, 140 and so on.
		// Example: acceleration 1 from 25 gives about 35 after 700 frames. A bikeSpeed of 0 is
		// excluded so a stopped bike stays stopped. The last step can go past topSpeed by less
		// than one acceleration.
		if(bikeRideTime>=thr && !Root.ins.game.firstTime){
			thr=thr+70;
			if(bikeSpeed<topSpeed && bikeSpeed != 0)
			bikeSpeed = bikeSpeed+acceleration;

		}
		// Red applies only in normal state, so the nitro speed of 230 shows green.
		if(bikeSpeed>170&&bikeState==bikeStates.normal)
			speedShow.color=Color.red;
		else if(bikeSpeed>140)
			speedShow.color=Color.green;
		else
			speedShow.color=Color.yellow;

		
		// Readout step is 4 while the gap exceeds 40, 2 while it exceeds 20, else 1. Example: from
		// 0 toward 100 it climbs by 4 until 60, then by 2 until 80, then by 1.
		int accleration=1;
		if(Mathf.Abs(Mathf.Abs(speedShowInt)-Mathf.Abs(bikeSpeed))>40){
			accleration = 4;
		}
		else if(Mathf.Abs(Mathf.Abs(speedShowInt)-Mathf.Abs(bikeSpeed))>20){
			accleration = 2;
		}
		
		if(speedShowInt<bikeSpeed){
			speedShowInt+= accleration;
		}
		else if(speedShowInt>bikeSpeed){
			speedShowInt-= accleration;
		}

        speedShow.text = speedShowInt.ToString() + " Km/Hr";

        prevPos = charTransform.position;
		// Moves only in the horizontal plane along the bike's forward. At speed 100 and 60 fps
		// this is 100*(1/60)*0.5, about 0.83 units per frame.
		distanceThisFrame = bikeSpeed * Time.deltaTime * 0.5f;
		nxtPos=(prevPos + new Vector3(bikeTransform.forward.x,0,bikeTransform.forward.z) * distanceThisFrame);
		charTransform.position = nxtPos;
		rotFollow.instance.followPlayer();
		if(Root.ins.policeIntatiate.policeFollwoing)
			PoliceVan.instance.FollowBike();
		// Starts dust above 100 at rate 8; above 170, while already playing, the rate doubles;
		// below 100 it stops. Exactly 100 changes nothing.
		if(bikeSpeed > 100 && !dustParticle.isPlaying){
			dustParticle.Play();
			dustParticle.emissionRate = 8;
		}
		else if (bikeSpeed>170){
			dustParticle.emissionRate = 16;
		}
		else if(bikeSpeed < 100 && dustParticle.isPlaying){
			dustParticle.Stop();
		}
		// The first crossing of ±3 picks a side: left shows child 1 and moves the limits to
		// 0/-100, right shows child 2 and moves them to 100/0. Either way the next step completes
		// when the character crosses back past 0. That second crossing ends first-time mode,
		// grants achievement 1 and starts the closing notification.
		if(Root.ins.game.firstTime && tutStart){
			if(charTransform.position.x > tutorialLimit1 || charTransform.position.x < tutorialLimit2){
				if(Root.ins.game.intialTrailChild > 0){
					Root.ins.Prefs.prefsChange("firsttime",false);					
					Root.ins.Achivement.achivement(1);
					Root.ins.game.firstTimeSettings();
					StartCoroutine("triggerNotification");
					Root.ins.animations.fadeOut(Root.ins.game.tutorialBus.transform.GetChild(Root.ins.game.intialTrailChild).gameObject.GetComponent<tk2dTextMesh>(),0.25f,true);
				}
				else{
					if(charTransform.position.x < 0){
					Root.ins.game.intialTrailChild = 1;
					tutorialLimit1 = 0;
					tutorialLimit2 = -100;
					}
					else{
						Root.ins.game.intialTrailChild = 2;
						tutorialLimit1 = 100;
						tutorialLimit2 = 0;
					}
					Root.ins.game.tutorialBus.transform.GetChild(Root.ins.game.intialTrailChild).gameObject.SetActive(true);
					Root.ins.animations.fadeOut(Root.ins.game.tutorialBus.transform.GetChild(0).gameObject.GetComponent<tk2dTextMesh>(),0.25f,true);
					Root.ins.animations.fadeIn(Root.ins.game.tutorialBus.transform.GetChild(Root.ins.game.intialTrailChild).gameObject.GetComponent<tk2dTextMesh>(),0.7f);
				}
			}
		}
	}
	/// <summary>
	/// Fades child 3 in, holds it 2 s, fades it out, then disables the whole tutorial bus after
	/// 0.25 s.
	/// </summary>
	IEnumerator triggerNotification(){
		yield return new WaitForSeconds(0.25f);
		Root.ins.game.tutorialBus.transform.GetChild(3).gameObject.SetActive(true);
		Root.ins.animations.fadeIn(Root.ins.game.tutorialBus.transform.GetChild(3).gameObject.GetComponent<tk2dTextMesh>(),0.5f);
		yield return new WaitForSeconds(2f);
		Root.ins.animations.fadeOut(Root.ins.game.tutorialBus.transform.GetChild(3).gameObject.GetComponent<tk2dTextMesh>(),0.25f,true);
		StartCoroutine(Root.ins.game.disableSelf(Root.ins.game.tutorialBus.gameObject,0.25f));
	}

	/// <summary>
	/// StopCoroutine by name only matches the audio chain because bikeAudioHandle starts it by
	/// name.
	/// </summary>
	public void stop(){
		dustParticle.Stop();
		bikeSpeed = 0;
		distanceThisFrame = 0;
		bikeRideTime = 0;
		run = false;
		rotFollow.instance.gameObject.SetActive(false);
		RoadManager.instance.changeMood("normal");
		nitroAnim.SetActive(false);
		StopCoroutine("changeAudioAuto");
		Root.ins.audioHandler.bikeAudio.Stop();
	}
    /// <summary>
    /// Flags the game to refill fuel and returns the hit object to the vehicle pool.
    /// </summary>
    void addFuel(Transform objectHit)
    {
        Root.ins.game.reFillFuel = true;
        Root.ins.vehiclePool.despawn(objectHit);
    }

	/// <summary>
	/// Turns physics on for the jump. delay blocks jumpConditionReSeting until makeDelay has run
	/// 0.15 s and enabled jumpCollider.
	/// </summary>
	public void jumpConditionSeting(){
        if (jump)
            return;
        rgbd.useGravity=true;
        rgbd.isKinematic=false;
        jump = true;
        delay = true;
        StartCoroutine(makeDelay());
	}

    IEnumerator makeDelay(){
        yield return new WaitForSeconds(0.15f);
        jumpCollider.SetActive(true);
        delay = false;
    }

	public void jumpConditionReSeting(){
        if (!jump || delay)
            return;
        jump=false;
        rgbd.useGravity=false;
        rgbd.isKinematic=true;
		this.transform.localPosition =initPos;
        
        jumpCollider.SetActive(false);
		// Captures the current shake value and writes it back 0.1 s later, overwriting any change
		// made in between.
		StartCoroutine(jumpEffect(Root.ins.chartcterHead.shake_intensity));
			
	}

	IEnumerator jumpEffect(float shake){
		yield return new WaitForSeconds(0.1f);
		Root.ins.chartcterHead.shake_intensity = shake;
	}



	/// <summary>
	/// Ignored below startSpeed. acceleration 0 stops the LateUpdate ramp until speedAfterBrake
	/// restores it. The audio plays bikeSound[8], then chains from index 5.
	/// </summary>
	public void brakeApply()
	{
		if(bikeSpeed<startSpeed)
		return;
		bikeState = bikeStates.brake;
        bikeAnim.CrossFade("bikeBrake");
        Root.ins.game.changeHandAnim("brake");
		acceleration = 0;
		RoadManager.instance.changeMood("normal");
		Root.ins.chartcterHead._changeShakeIntensity(0);
		nitroAnim.SetActive(false);
		Root.ins.audioHandler.bikeAudioOtherSingleTon.Stop();

		bikeSpeed = speedAfterBrakeApply;
		bikeAudioHandle(bikeSound[8],5);
		StartCoroutine("speedAfterBrake");
	}

    IEnumerator speedAfterBrake(){
		yield return new WaitForSeconds(1.85f);
		// A nitro fired during the 1.85 s wait keeps its speed instead of being set to 100.
		if(bikeState != bikeStates.Nitro){
        bikeSpeed = 100;
        bikeState = bikeStates.normal;
        acceleration = 2;
		}
    }

    public IEnumerator resetSpeed()
    {
		// The step is computed before the 4 s wait. Example: from 230 with topSpeed 180, interval
		// is 5, so ten 0.1 s steps bring speed back to 180. The mood then moves 2% toward normal
		// on each of 50 steps before snapping to normal.
		float interval =(bikeSpeed-topSpeed)/10;
        yield return new WaitForSeconds(4);
		if(bikeState == bikeStates.Nitro){
			nitroAnim.SetActive(false);
			for(int i = 0;i < 10;i++){
				bikeSpeed = bikeSpeed - interval;
				yield return new WaitForSeconds(0.1f);
			}
			bikeSpeed = topSpeed;
			Root.ins.chartcterHead._changeShakeIntensity(0);
			Root.ins.audioHandler.bikeAudioOtherSingleTon.Stop();
			for(int i=0;i<50;i++){
				Color tempColor = Color.Lerp(RoadManager.instance.Mood.color,RoadManager.instance.normalMood,0.02f);
					RoadManager.instance.changeMood(tempColor);
					yield return new WaitForSeconds(0.005f);
			}
			RoadManager.instance.changeMood("normal");
			bikeState = bikeStates.normal;
		}
	}

	public void nitroBoost()
	{
		bikeState = bikeStates.Nitro;
        bikeAnim.CrossFade("bikeAcclerate");
        Root.ins.game.changeHandAnim("wheely");
		bikeSpeed = 230;
		// Restarting by name means a second boost restarts the 4-second window.
		StopCoroutine("resetSpeed");
        StartCoroutine("resetSpeed");
		Root.ins.chartcterHead._changeShakeIntensity(0.016f);
		bikeAudioHandle(bikeSound[6],7);

		Root.ins.audioHandler.bikeAudioOtherSingleTon.clip = Root.ins.audioHandler.bikeNitro;
		Root.ins.audioHandler.bikeAudioOtherSingleTon.Play();
		Root.ins.audioHandler.bikeAudioOtherSingleTon.loop = true;
		RoadManager.instance.changeMood("nitro");

		nitroAnim.SetActive(true);
		// If resetVan throws anything, the police event is stopped and deactivated instead.
		try{
		PoliceVan.instance.resetVan();
		}
		catch{
			Root.ins.policeIntatiate.eventStopped();
			Root.ins.policeIntatiate.policeActivated = false;
		}
	}

	public void tutSetting(){
		if(Root.ins.game.firstTime){
			Root.ins.game.tutorialBus.gameObject.SetActive(true);
			tutStart = true;
			Root.ins.game.intialTrailChild = 0;
			Root.ins.game.tutorialBus.transform.GetChild(0).gameObject.SetActive(true);
			Root.ins.animations.fadeIn(Root.ins.game.tutorialBus.transform.GetChild(0).gameObject.GetComponent<tk2dTextMesh>(),0.2f);
			Root.ins.game.tutorialBus.transform.GetChild(1).gameObject.SetActive(false);
			Root.ins.game.tutorialBus.transform.GetChild(2).gameObject.SetActive(false);
			tutorialLimit1 = 3;
			tutorialLimit2 = -3;
		}
	}
	public void reset(){
		StopCoroutine("changeAudioAuto");
		direction = ristrictDirection.None;
		rotFollow.instance.gameObject.SetActive(true);
		Root.ins.game.tutorialBus.gameObject.SetActive(false);
		tutStart = false;
		inGameText.color = new Color(inGameText.color.r,inGameText.color.g,inGameText.color.b,0);
        acceleration = 1;
		transform.localPosition = initPos;
		transform.localEulerAngles = initRot;
		// Quaternion (0,0,0,1) is the identity rotation.
		transform.GetChild(0).transform.localRotation = new Quaternion(0, 0, 0, 1);
        transform.GetChild(0).transform.localPosition = new Vector3(0, 0, 0);
		bikeState = bikeStates.normal;
		thr = 0;
		jump = false;
		jumpCollider.SetActive(false);
		distance.text = "0.0 Km";
		checkPointTimer.text = string.Empty;
		checkPointTimer.gameObject.SetActive(false);
		speedShowInt = 0;
    }
	
	/// <summary>
	/// Each tick adds 0.1 km, carrying into digit at 10. At 30 or below it polls once a second
	/// without counting. run is checked only at the top of each loop, after a wait. The achievement
	/// calls repeat on every tick while their conditions hold.
	/// </summary>
	public IEnumerator distanceCalculate(){
		int digit=0;
        int dec=0;
        yield return new WaitForSeconds(0);
		while (true)
		{
			if(!run)
			break;
			if(bikeSpeed > 30){
			// Example: at 200 the wait is 2*100/200 = 1 s per 0.1 km.
			yield return new WaitForSeconds(distanceCall*100 /(bikeSpeed));
			dec++;
			if(dec==10){
				dec=0;
				digit++;
			}
			if(digit>25 && Root.ins.Prefs.achievementLevel == 1){
				Root.ins.Achivement.achivement(2);
			}
			else if(digit>50 && Root.ins.Prefs.achievementLevel == 2){
				Root.ins.Achivement.achivement(3);
			}
			distance.text = digit+"."+dec+"Km";
			}
			else{
				yield return new WaitForSeconds(1);
			}
		}
	}


	public void rotate(Quaternion bikeRotation){
		// Moves 10% of the remaining angle per call, so repeated calls ease toward the target.
		bikeTransform.localRotation = Quaternion.Lerp(bikeTransform.localRotation,bikeRotation, 0.1f);
	}
	/// <summary>
	/// Counts the shared RoadManager timer down 0.1 every 0.1 s while a checkpoint is active. Above
	/// 12 shows green, above 5 yellow, else red. The die condition runs only if the timer ran out
	/// with the checkpoint still active. "##.#" drops the leading zero, so 0.5 shows ".5".
	/// </summary>
	public IEnumerator startTimer(){
		checkPointTimer.gameObject.SetActive(true);
		while(RoadManager.instance.checkPointTimer > 0 && RoadManager.instance.checkPointStartBool){
			if(RoadManager.instance.checkPointTimer>12){
				checkPointTimer.color = Color.green;
			}
			else if(RoadManager.instance.checkPointTimer>5){
				checkPointTimer.color = Color.yellow;
			}
			else
				checkPointTimer.color = Color.red;
			checkPointTimer.text = RoadManager.instance.checkPointTimer.ToString("##.#");
			yield return new WaitForSeconds(0.1f);
			RoadManager.instance.checkPointTimer = RoadManager.instance.checkPointTimer - 0.1f;
		}
		if(RoadManager.instance.checkPointStartBool)
		RoadManager.instance.chekPointDieCondition();
		checkPointTimer.text = string.Empty;
		checkPointTimer.gameObject.SetActive(false);
		yield return new WaitForSeconds(0);
	}

	/// <summary>
	/// Unlike startTimer, ignores checkPointStartBool and always calls the die condition at the
	/// end.
	/// </summary>
	public IEnumerator startTimerMode2(){
		checkPointTimer.gameObject.SetActive(true);
		while(RoadManager.instance.checkPointTimer > 0){
			if(RoadManager.instance.checkPointTimer>12){
				checkPointTimer.color = Color.green;
			}
			else if(RoadManager.instance.checkPointTimer>5){
				checkPointTimer.color = Color.yellow;
			}
			else
				checkPointTimer.color = Color.red;
			checkPointTimer.text = RoadManager.instance.checkPointTimer.ToString("##.#");
			yield return new WaitForSeconds(0.1f);
			RoadManager.instance.checkPointTimer = RoadManager.instance.checkPointTimer - 0.1f;
		}
		checkPointTimer.text = string.Empty;
		checkPointTimer.gameObject.SetActive(false);
		RoadManager.instance.chekPointDieCondition();
		yield return new WaitForSeconds(0);
	}


	/// <summary>
	/// Runs only when no checkpoint is active and counts a local copy, so RoadManager's timer is
	/// untouched and no die condition follows.
	/// </summary>
	public IEnumerator startTimer(float timer){
		checkPointTimer.gameObject.SetActive(true);
		if(!RoadManager.instance.checkPointStartBool){
		while(timer > 0){
			if(timer>12){
				checkPointTimer.color = Color.green;
			}
			else if(timer>5){
				checkPointTimer.color = Color.yellow;
			}
			else
				checkPointTimer.color = Color.red;
			checkPointTimer.text = timer.ToString("##.#");
			yield return new WaitForSeconds(0.1f);
			timer = timer - 0.1f;
		}
		checkPointTimer.text = string.Empty;
		checkPointTimer.gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(0);
	}
	public void rotate(float zRotation,float yRotation)
	{
		// Converts the angle to a signed one, e.g. 350 becomes -10.
		if(zRotation>180)
		zRotation-=360;

		if(direction == ristrictDirection.Left && zRotation>0){
			zRotation = -10;
		}
		else if( direction == ristrictDirection.Right && zRotation < 0){
			zRotation = 10;
		}
		// Tilt is shown only without gamepad support, but the yaw below always applies. Example:
		// z=10, dt=0.02, sensitivity 50 gives -10°.
		if(!Root.ins.game.gamePadSupport)
		bikeTransform.localEulerAngles = new Vector3(0, bikeTransform.localEulerAngles.y, zRotation * Time.deltaTime * 20);
		
		yBikeCal = -(zRotation * Time.deltaTime * Root.ins.Bike.bikeSensetivty); 
		bikeTransform.Rotate(0, yBikeCal, 0);
		
		// Beyond ±5 the turn hand animation starts; near centre, a playing turn-start animation is
		// switched to its return animation.
		if(zRotation>5)
		Root.ins.game.changeHandAnim("left");
		else if(zRotation<-5)
		Root.ins.game.changeHandAnim("right");

		else if(zRotation<4 && zRotation>=0 && Root.ins.game.handAnim.IsPlaying("bike_left_turn_start"))
		Root.ins.game.changeHandAnim("leftR");
		else if(zRotation>-6 && zRotation<=0  && Root.ins.game.handAnim.IsPlaying("bike_right_turn_start"))
		Root.ins.game.changeHandAnim("rightR");
	}
	/// <summary>
	/// The clip restarts only when it differs, but the chain always restarts from the new index.
	/// </summary>
	public void bikeAudioHandle(AudioClip clip,int index = 1){
		bikeSoundIndex = index;
		if(Root.ins.audioHandler.bikeAudio.clip != clip){
			Root.ins.audioHandler.bikeAudio.clip = clip;
			Root.ins.audioHandler.bikeAudio.Play();
		}
		StopCoroutine("changeAudioAuto");
		StartCoroutine("changeAudioAuto");
	}

	/// <summary>
	/// After each clip ends, plays bikeSound[index] up to bikeSound[Length-2] in turn, then loops
	/// whichever clip is playing. Example: with index 5 and 10 clips, it plays 5 to 8 after the
	/// current clip, then loops 8.
	/// </summary>
	IEnumerator changeAudioAuto(){
		yield return new WaitForSeconds(0);
		Root.ins.audioHandler.bikeAudio.loop = false;
		for(int i=bikeSoundIndex ;i<bikeSound.Length-1;i++){
		    yield return new WaitForSeconds(Root.ins.audioHandler.bikeAudio.clip.length);
			Root.ins.audioHandler.bikeAudio.clip = bikeSound[i];
			Root.ins.audioHandler.bikeAudio.Play();
		}
		Root.ins.audioHandler.bikeAudio.loop = true;
	}
}
