/*
 * Serves as the scene-wide hub that other scripts reach through the static Root.ins to get shared
 * components and pools. Start forces landscape and turns on the VR viewer. In Pc mode it then
 * turns VR off and swaps the cardboard and gamepad objects for the mouse object.
 */
using UnityEngine;

public class Root : MonoBehaviour{

	void Awake(){
		// This is set in Awake so that Start and later code on other objects can use Root.ins.
		// Awake on another object may run before it.
		ins = this;
		// With fr at 60, nw becomes about 0.0167, replacing its initial 0.016.
		nw = 1/fr;
	}

	void Start(){

		Screen.orientation = ScreenOrientation.LandscapeLeft;	
		cardBoard.SetActive(true);		
		CB.VRModeEnabled = true;
		CB.StereoScreenScale = 0.7f;

		// Only Pc mode undoes the VR setup, so the Vr and editor modes both keep VR on.
		if(mode == gameMode.Pc){
			CB.VRModeEnabled = false;
			cardBoard.SetActive(false);
			gamePad.SetActive(false);
			mouseAction.SetActive(true);
		}
	}

	public static Root ins;

	public GvrViewer CB;
	public touchLook TH;
	public Character character;
	public Buttons buttons;
	public GameManager game;
	public GUIPanelManager gui;
	public AudioController audio;
	public TimeMachine timeMachine;
	public Bike Bike;
	public CharacterHead chartcterHead;
	public playerPrefs Prefs;
	public InAppBridge inAppBri;
	public AnimationsLibrary animations;
	public Toolkit toolkit;
	public Notifier notifier;
	public FOT fot;
	public PoliceEvent policeIntatiate;
	public AchivementHandler Achivement;
	public modeSelection modeselection;
	public TextManager text;
	public ImerseVrAds ads;
	public AudioLibrary audioHandler;

	public Pool vehiclePool,objectsPool,commonPool;

	[HideInInspector] public static float fr = 60;
	[HideInInspector] public static float nw = 0.016f;

	public enum gameMode {Vr,Pc,editor};
	public gameMode mode;

	public GameObject gamePad;
	public GameObject cardBoard;
	public GameObject mouseAction;


	public string timeTrailOneText ;
	public string timeTrailOneDieText;
	public string timeTrailTwoText ;
	public string timeTrailTwoDieText ;
}
