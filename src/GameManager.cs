/*
 * Switches the game between the garage and a ride and sequences each ride's start. startRide stops
 * this component's coroutines and restarts background music. It then enables the environment,
 * lanes and gamepad, shows the chosen bike model and copies its parts and stats into the shared
 * bike, resets character, buttons and road, and runs a timed start sequence. gotoGarage reverses
 * this and plays looping garage music. State is shared through the static ins and the Root
 * singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Set to this in Awake, so it is only valid after this component has awoken; if several
	/// instances wake, the last one is kept.
	/// </summary>
	public static GameManager ins;
	[HideInInspector]
	public bool justStarted = true;
	public Root root;
	[HideInInspector]
	public bool inGarage;
	
	public enum GameSetup
	{
		Cardboard,
		GearVR
	}
	public GameSetup gameSetup;
	
	
	
	[System.Serializable]
	public enum Env
	{
		Desert,
		Snow
	}
	[System.Serializable]
	public enum gameMode
	{
		singleSide,
		doubleSide,
		timeTrail
	}
	
	
	
	[System.Serializable]
	public class Preferences
	{
		public int VRmode;     //(0 ios/windows touch ,1 vrController ,2 vrKeyboard, 3 touch )
		public int screenBrightness;
		/// <summary>
		/// Reads both values from PlayerPrefs; keys never saved read as 0.
		/// </summary>
		public void load()
		{
			VRmode = PlayerPrefs.GetInt("Pref_VRmode");
			screenBrightness = PlayerPrefs.GetInt("Pref_ScreenBrightness");
		}
	}
	
	public Preferences preferences;
	
	/// <summary>
	/// Reparents the head under the GearVR head and turns off Cardboard VR mode and the touch GUI
	/// in favour of the gaze pointer and VR GUI. The local position and rotation are zeroed
	/// afterwards because SetParent keeps the world pose, and the head must sit exactly on its new
	/// parent.
	/// </summary>
	void SetUpForGVR()
	{
		gameSetup = GameSetup.GearVR;
		e_head.SetParent(e_head_gvr);
		
		e_bigbox.SetActive(false);
		root.CB.VRModeEnabled = false;
		
		
		gazePointer.SetActive (true);
		TouchGUI.SetActive (false);
		VRGUI.SetActive (true);
		e_head.localPosition = Vector3.zero;
		e_head.localEulerAngles = Vector3.zero;
		print ("modify characterHead");
	}						//Needs to call before camera enable
	
	
	void Awake()
	{
		justStarted = true;
		ins = this;
	}
	
	
	
	public gameMode mode;
	public Env env;
	
	
	
	[HideInInspector]
	public bool gamePadSupport;
	[HideInInspector]
	public bool firstTime;
	[HideInInspector]
	public bool reFillFuel;
	[HideInInspector]
	public bool switchLane;
	[HideInInspector]
	public bool railwayCrossing;
	[HideInInspector]
	public bool collectibleItem1;
	[HideInInspector]
	public bool nitroBoost;
	public int intialTrailChild;
	[HideInInspector]
	public bool adCalled;
	
	public int trafficDensity;
	public int itemCollected;
	public int activeLives;
	public GameObject VRGUI,TouchGUI;
	public GameObject tutorialBus;
	public GameObject Enviorment;
	
	
	public Transform e_head, e_head_cb, e_head_gvr,VRHead,TouchHead,GearVRHead,ControllerHead;
	public GameObject gazePointer,goBox;
	public GameObject e_bigbox,currentPathComponent;
	
	public RoadManager road;
	public Bike bike;
	public GameObject Garage;
	public GameObject skyBox,crossHair,cardBoardTrigger;
	public Transform charRidePoint, charGaragePoint;
	
	public Animation handAnim;
	
	public List<GameObject> bikesModel = new List<GameObject>();
	[HideInInspector]
	public int bikeIDUsed;
	public LayerMask e_layerMask,trafficLayer, e_layerMaskNothing;
	public tk2dSprite blackSprite;
	
	
	/// <summary>
	/// Maps a short key to a hand clip and cross-fades to it, skipping the fade if that clip is
	/// already playing so repeated calls do not restart it. Does nothing while the character is not
	/// moving; unknown keys fall back to the run clip, and no argument means idle.
	/// </summary>
	public void changeHandAnim(string animplay = "idle")
	{
		if (!Root.ins.character.isMoving)
			return;
		
		switch (animplay)
		{
		case "run":
			if(!handAnim.IsPlaying("bike_run"))
				handAnim.CrossFade ("bike_run");
			break;
		case "left":
			if(!handAnim.IsPlaying("bike_left_turn_start"))
				handAnim.CrossFade ("bike_left_turn_start");
			break;
		case "leftR":
			if(!handAnim.IsPlaying("bike_left_turn_reverse"))
				handAnim.CrossFade ("bike_left_turn_reverse");
			break;
		case "right":
			if(!handAnim.IsPlaying("bike_right_turn_start"))
				handAnim.CrossFade ("bike_right_turn_start");
			break;
		case "rightR":
			if(!handAnim.IsPlaying("bike_right_turn_reverse"))
				handAnim.CrossFade ("bike_right_turn_reverse");
			break;
		case "wheely":
			if(!handAnim.IsPlaying("bike_jump"))									//(jump)
				handAnim.CrossFade ("bike_jump");
			break;	
		case "brake":
			if(!handAnim.IsPlaying("bike_brake"))
				handAnim.CrossFade ("bike_brake");
			break;			
		case "idle":
			if(!handAnim.IsPlaying("bike_kilch"))									//(kilch movement)
				handAnim.CrossFade ("bike_kilch");
			break;			
		default:
			if(!handAnim.IsPlaying("bike_run"))
				handAnim.CrossFade ("bike_run");
			break;
		}
		
	}
	/// <summary>
	/// Waits a random whole 3 to 9 seconds (the int Random.Range excludes 10), plays idle only if
	/// no hand clip is playing, then restarts itself by name. It loops until StopAllCoroutines runs
	/// in startRide or gotoGarage.
	/// </summary>
	IEnumerator playIdle()
	{
		yield return new WaitForSeconds(Random.Range(3,10));
		if(!handAnim.isPlaying)
			changeHandAnim("idle");
		StartCoroutine ("playIdle");
	}
	
	public void StartGame()
	{
		StartCoroutine ("StartGame_c");
	}
	
	public IEnumerator StartGame_c()
	{
		preferences.load();
		yield return null;
		startRide ();
	}
	
	/// <summary>
	/// Start sequence for a fresh ride. Speed stays at 0 while the engine clip plays, then becomes
	/// 1 once the idle loop and child activation script start. After 4 more seconds the tutorial
	/// settings and the start effect with 0 are applied.
	/// </summary>
	IEnumerator _startRidePre()
	{
		// Spends one life: with activeLives 3 the stored count becomes 2.
		root.Prefs.changeliveCount(activeLives - 1);
		changeHandAnim("run");

		Root.ins.chartcterHead._changeShakeIntensity (0);

		bike.bikeSpeed =0;
		bike.bikeAudioHandle(bike.bikeSound[0],1);
		// Waits for the length of the clip currently on the audio handler's bike source before
		// letting the bike move.
		yield return new WaitForSeconds(Root.ins.audioHandler.bikeAudio.clip.length);						//SNIPPET PLAYING STARTING
		bike.bikeSpeed = 1;
		
		
		StartCoroutine ("playIdle");
		setactivechild.instance.startScript(1);
		yield return new WaitForSeconds (3);
		yield return new WaitForSeconds(1f);
		bike.tutSetting();
		bike.bikeStartEffect(0);

		Root.ins.chartcterHead._changeShakeIntensity (0);
	}
	
	/// <summary>
	/// Shorter start that spends no life and has no engine wait: about 0.2 seconds pass before the
	/// start effect is applied with 80 instead of 0.
	/// </summary>
	IEnumerator _startRideInbetween()
	{
		changeHandAnim("run");
		yield return new WaitForSeconds(0.1f);
		bike.bikeAudioHandle(bike.bikeSound[0],1);
		bike.bikeSpeed = 1f;
		
		
		
		
		StartCoroutine ("playIdle");
		yield return new WaitForSeconds (0.1f);

		bike.bikeStartEffect(80);

		Root.ins.chartcterHead._changeShakeIntensity (0);
	}
	
	public void startRide()
	{
		Root.ins.audioHandler.BgSound.Stop ();
		// Stops every coroutine on this component, including playIdle, AppearCrosing, setBgMusic
		// and any earlier start sequence. It must run before the coroutines started below, or they
		// would be stopped too.
		StopAllCoroutines ();
		StartCoroutine ("setBgMusic");

		Root.ins.policeIntatiate.stopPolice ();

		Enviorment.SetActive(true);
		// Lanes are assigned before firstTimeSettings sets the traffic density.
		assignTrafficMode();
		supportGamePad();
		inGarage = false;
		root.character.goTo(charRidePoint);
		firstTimeSettings();
		// bikeIDUsed is 1-based; 0 would make the index below -1 and throw, so with 0 no model is
		// shown and the bike keeps its last parts and stats.
		if(bikeIDUsed != 0)
		{
			bikesModel[bikeIDUsed - 1].SetActive(true);
			setBikeInternalParts(bikesModel[bikeIDUsed-1].gameObject, bikeIDUsed);
		}
		crossHair.SetActive(false);
		bike.gameObject.SetActive(true);
		root.character.bike = bike;
		root.character.head.bike = bike;
		root.character.reset();
		root.buttons.reSet();
		road.reset();
		root.character.startBike();		
		StartCoroutine (_startRidePre());
		
		root.chartcterHead.follow = false;
		root.chartcterHead.normalHead();
		
	}		
	
	/// <summary>
	/// Any reported joystick name counts as a connected gamepad and shows the gamepad object.
	/// </summary>
	void supportGamePad()
	{
		if(Input.GetJoystickNames().Count() >0)
		{
			root.gamePad.SetActive (true);
			gamePadSupport = true;
		}
		else
		{
			root.gamePad.SetActive (false);
			gamePadSupport = false;
		}
	}

	public void goToGarageFromInGame()
	{
		root.character.Hit (false,0.1f);
	}
	
	void assignTrafficMode()
	{
		for(int i=0;i<RoadManager.instance.parts.Count;i++)
		{
			RoadManager.instance.parts[i].assignLanes();
		}
	}	
	
	/// <summary>
	/// Looks up fixed child names under the model's first child, and the meter and speed texts one
	/// level deeper, then wires them into root.Bike. Each model must have these exact children or
	/// the .gameObject calls throw. Ids 1 to 3 then set top speed, brake speed, sensitivity and
	/// clips; any other id keeps the previous stats.
	/// </summary>
	void setBikeInternalParts(GameObject bike,int currnetBikeId)
	{
		GameObject body = bike.transform.GetChild (0).gameObject;
		root.Bike.nitroAnim = body.transform.FindChild("nitroEffect").gameObject;
		root.Bike.distance = body.transform.GetChild (0).transform.FindChild("Meter").gameObject.GetComponent<tk2dTextMesh>();
		root.Bike.checkPointTimer = body.transform.FindChild("Check Point Timer").gameObject.GetComponent<tk2dTextMesh>();
		root.Bike.speedShow = body.transform.GetChild (0).transform.FindChild("Speed").gameObject.GetComponent<tk2dTextMesh>();
		
		switch (currnetBikeId) {
		
		case 1:
			root.Bike.topSpeed = 180;
			root.Bike.speedAfterBrakeApply = 80;
			root.Bike.bikeSensetivty = 1.4f;
			root.Bike.bikeSound = Root.ins.audioHandler.bike1Clips;
			break;
		case 2:
			root.Bike.topSpeed = 190;
			root.Bike.speedAfterBrakeApply = 60;
			root.Bike.bikeSensetivty = 1.5f;
			root.Bike.bikeSound = Root.ins.audioHandler.bike2Clips;
			break;
		case 3:
			root.Bike.topSpeed = 190;
			root.Bike.speedAfterBrakeApply = 70;
			root.Bike.bikeSensetivty = 1.6f;
			root.Bike.bikeSound = Root.ins.audioHandler.bike3Clips;
			break;
			
		}
		
	}
	/// <summary>
	/// A first-time run gets traffic 0 and starts no distance counter, crossings or police;
	/// otherwise density is 5 and those start. Both paths show the gaze pointer and trigger, clear
	/// the collectible and crossing flags and hide the garage.
	/// </summary>
	public void firstTimeSettings()
	{
		if(Root.ins.game.firstTime)
		{
			trafficDensity = 0;
		}
		else
		{
			StartCoroutine (Root.ins.Bike.distanceCalculate ());			
			StartCoroutine ("AppearCrosing");
			trafficDensity = 5;
			
			Root.ins.policeIntatiate.start();//Police Siren
		}
		
		gazePointer.SetActive(true);
		cardBoardTrigger.SetActive(true);
		collectibleItem1 = false;
		railwayCrossing = false;
		railwayCrossing = false;
		Garage.SetActive(false);
		skyBox.SetActive(true);
		
		
	}
	
	
	/// <summary>
	/// Sets railwayCrossing after a random 60 to 89 seconds, waits 120 more, then restarts. The
	/// cycle is 180 to 209 seconds; the flag is only cleared in firstTimeSettings.
	/// </summary>
	public IEnumerator AppearCrosing()
	{
		yield return new WaitForSeconds(Random.Range(60,90));
		railwayCrossing = true;
		yield return new WaitForSeconds(120);
		StartCoroutine ("AppearCrosing");
	}
	
	public void gotoGarage()
	{
		setactivechild.instance.reset ();
		Garage.SetActive(true);
		inGarage = true;
		root.chartcterHead.trackingHead();

		// Garage music is started with Play rather than a coroutine, so the StopAllCoroutines
		// below leaves it playing.
		Root.ins.audioHandler.BgSound.volume = 0.35f;
		Root.ins.audioHandler.BgSound.clip = Root.ins.audioHandler.backGroundMusicGarage;						///BG Music play
		Root.ins.audioHandler.BgSound.loop = true;
		Root.ins.audioHandler.BgSound.Play ();
		RoadManager.instance.Mood.color = new Color32 (0, 0, 0, 0);
		
		foreach(GameObject bike in bikesModel)
		{
			bike.SetActive(false);
		}
		// Ends the ride coroutines, including setBgMusic, so its loop clip cannot later replace
		// the garage music.
		StopAllCoroutines ();

		Root.ins.policeIntatiate.stopPolice ();

		justStarted = true;
		
		crossHair.SetActive(true);
		root.chartcterHead.follow = true;
		gazePointer.SetActive(false);
		Enviorment.SetActive(false);
		root.character.reset();
		root.character.bike.gameObject.SetActive(false);
		root.character.goTo(charGaragePoint);
		Garage.transform.FindChild("bikes").gameObject.SetActive (true);
		skyBox.SetActive(false);
		// Puts time back to normal speed whatever the ride last set.
		Time.timeScale = 1f;


		Root.ins.modeselection.setLivesSprite ();
	}
	
	/// <summary>
	/// Deactivates obj after time seconds; any exception from SetActive is caught and the object's
	/// name printed instead.
	/// </summary>
	public IEnumerator disableSelf(GameObject obj,float time)
	{
		yield return new WaitForSeconds(time);
		
		try
		{
			
			obj.SetActive(false);
			
		}
		catch{print (obj.name);}
		
	}
	
	/// <summary>
	/// Fades the black overlay in 60 steps 0.02 s apart (about 1.2 s) from opaque to alpha 1 -
	/// percentage/100. For 75: target 0.25, step 30 gives Lerp(1, 0.25, 0.5) = 0.625, and step 60
	/// reaches 0.25.
	/// </summary>
	IEnumerator setBrightness(int percentage)
	{
		float lerpdivider = 60;
		float finAlpha = 1-((float)percentage/100);
		
		for(int i =1; i< lerpdivider+1;i++)
		{
			float alpha = Mathf.Lerp(1,finAlpha,((i/lerpdivider)*1.0f));
			blackSprite.color = new Color(0,0,0,alpha);
			yield return new WaitForSeconds(.02f);
		}
	}
	
	/// <summary>
	/// Plays the in-game intro once at volume 0.15, waits its length, then switches to the looping
	/// in-game clip.
	/// </summary>
	IEnumerator setBgMusic()
	{
		Root.ins.audioHandler.BgSound.volume = 0.15f;
		Root.ins.audioHandler.BgSound.clip = Root.ins.audioHandler.inGame;						///BG Music play
		Root.ins.audioHandler.BgSound.loop = false;
		Root.ins.audioHandler.BgSound.Play ();

		yield return new WaitForSeconds(Root.ins.audioHandler.BgSound.clip.length);						///BG Music play
		Root.ins.audioHandler.BgSound.clip = Root.ins.audioHandler.inGameLoop;						///BG Music play
		Root.ins.audioHandler.BgSound.loop = true;
		Root.ins.audioHandler.BgSound.Play ();
	}
	
}
