/*
 * Builds the whole game scene in code and returns its Root; Program.Main calls Build before
 * Host.Load, so the scripts run on these objects with no scene file. Build makes the root services
 * and the rider. It then calls the garage, road, police, pool, splash and helper builders, in an
 * order where each later builder reads fields that earlier ones set on Root, GameManager and the
 * bike. Small factories (Obj, Box, Text, Sprite, Anim, Gaze, Clip) make the objects. The two layer
 * constants tie gaze buttons and traffic to the masks the game casts with.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Builds in code what the Unity scene holds: the objects, components and references the scripts'
/// public fields point to, with the names the code looks up. Art and sound are blank placeholders:
/// sprites with no picture, clips that only have a length.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Build shifts these into masks: 1 &lt;&lt; 9 = 512 for gaze and 1 &lt;&lt; 10 = 1024 for
	/// traffic. Gaze and Vehicle put their objects on the matching layer, so changing a number here
	/// moves both sides together.
	/// </summary>
	public const int GazeLayer = 9, TrafficLayer = 10;

	/// <summary>
	/// The three language tables run in parallel: each holds 18 entries, and a message keeps the
	/// same index in all three. Adding, removing or moving an entry in one table means doing the
	/// same in the other two.
	/// </summary>
	static readonly string[] English = {
		"Buy Now", "Close Call!", "Checkpoint! Reach the next one in time", "Time Up!",
		"Collect 4 alarms in 40 seconds!", "Time Trail Failed!", "Lean your head to steer the bike",
		"Great! Now lean right to come back", "Great! Now lean left to come back", "Tutorial complete!",
		"", "", "", "Skills", "", "Single Track", "Double Track", "Time Trail" };
	static readonly string[] German = {
		"Jetzt kaufen", "Knapp vorbei!", "Kontrollpunkt! Erreiche den nächsten rechtzeitig", "Zeit abgelaufen!",
		"Sammle 4 Alarme in 40 Sekunden!", "Zeitfahren verloren!", "Neige den Kopf, um zu lenken",
		"Super! Jetzt nach rechts zurück", "Super! Jetzt nach links zurück", "Übung beendet!",
		"", "", "", "Können", "", "Eine Spur", "Zwei Spuren", "Zeitfahren" };
	static readonly string[] Spanish = {
		"Comprar", "¡Por poco!", "¡Control! Llega al siguiente a tiempo", "¡Se acabó el tiempo!",
		"¡Recoge 4 alarmas en 40 segundos!", "¡Contrarreloj perdida!", "Inclina la cabeza para girar",
		"¡Bien! Ahora inclínate a la derecha", "¡Bien! Ahora inclínate a la izquierda", "¡Tutorial completado!",
		"", "", "", "Habilidades", "", "Un carril", "Dos carriles", "Contrarreloj" };

	/// <summary>
	/// Besides being stored on the root, the mode is read here only by touchLook's alive flag.
	/// </summary>
	public static Root Build(Root.gameMode mode = Root.gameMode.Vr)
	{
		// The services all live on this one root object, and the later builders reach them through
		// the Root fields set next.
		GameObject rootObject = Obj("Root", null);
		Root root = rootObject.AddComponent<Root>();
		root.mode = mode;
		root.animations = rootObject.AddComponent<AnimationsLibrary>();
		root.toolkit = rootObject.AddComponent<Toolkit>();
		root.timeMachine = rootObject.AddComponent<TimeMachine>();
		root.fot = rootObject.AddComponent<FOT>();
		root.gui = rootObject.AddComponent<GUIPanelManager>();
		root.buttons = rootObject.AddComponent<Buttons>();

		// GameManager and Root are linked both ways before any builder uses either of them.
		GameManager game = Obj("GameManager", null).AddComponent<GameManager>();
		root.game = game;
		game.root = root;
		// Gaze buttons are on layer 9, so this mask is 512; the traffic mask below is 1024, the
		// same value the police van's Mask gets.
		game.e_layerMask = 1 << GazeLayer;
		game.trafficLayer = 1 << TrafficLayer;
		// Bike 1 is in use from the start, which matches the bike being handed audio.bike1Clips
		// further down.
		game.bikeIDUsed = 1;

		// Input: the Cardboard rig with its tracked head, the controller and its bridges.
		controller control = Obj("Controller", null).AddComponent<controller>();
		// One transform serves as both the look target and the recenter target. touchLook and
		// CharacterHead.stored share it, so the host's look and tilt commands turn this transform
		// when no GvrHead exists.
		control.target = Obj("Stored", null).transform;
		control.recenterTarget = control.target;
		// Touch look turns the view where there is no headset.
		root.TH = control.target.gameObject.AddComponent<touchLook>();
		// Touch look is alive only when mode is Pc; in Vr it starts off.
		root.TH.alive = mode == Root.gameMode.Pc;
		root.cardBoard = Obj("Cardboard", null);
		root.CB = root.cardBoard.AddComponent<GvrViewer>();
		// The tracked head sits under the rig object, and its transform is handed to both the
		// rig's bridge and CharacterHead.
		Transform gvrHead = Obj("GvrHead", root.cardBoard.transform).AddComponent<GvrHead>().transform;
		controllerCardboardBridge cardboardBridge = Obj("CardboardBridge", root.cardBoard.transform).AddComponent<controllerCardboardBridge>();
		cardboardBridge.Controller = control;
		cardboardBridge.cardboardHead = gvrHead;
		root.gamePad = Obj("Gamepad", null);
		root.gamePad.AddComponent<controllerGamepadBridge>().Controller = control;
		// The keyboard is the headset's (VRmode 2): it goes off with the rig in the PC start.
		Obj("Keyboard", root.cardBoard.transform).AddComponent<controllerKeyboardBridge>().Controller = control;
		// The mouse bridge starts inactive. The bridges array holds three objects in order: the
		// rig's bridge, the gamepad and the mouse. The keyboard bridge is not in it.
		root.mouseAction = Obj("Mouse", null);
		root.mouseAction.AddComponent<mouseController>().Controller = control;
		root.mouseAction.SetActive(false);
		control.bridges = new[] { cardboardBridge.gameObject, root.gamePad, root.mouseAction };

		// The rider: character, bike and head with the camera and what it shows.
		GameObject characterObject = Obj("Character", null);
		characterObject.tag = "character";
		Character character = characterObject.AddComponent<Character>();
		root.character = character;
		game.charRidePoint = Obj("RidePoint", null).transform;
		game.charGaragePoint = Obj("GaragePoint", null).transform;

		GameObject bikeObject = Obj("Bike", characterObject.transform);
		bikeObject.tag = "character";
		// The bike's trigger box is 0.8 wide, 1.5 high and 2 long, centred 0.75 up so its base is
		// at y 0. The kinematic Rigidbody lets trigger contacts register while physics never moves
		// the bike.
		Box(bikeObject, new Vector3(0, 0.75f, 0), new Vector3(0.8f, 1.5f, 2), true).gameObject.AddComponent<Rigidbody>().isKinematic = true;
		Bike bike = bikeObject.AddComponent<Bike>();
		root.Bike = game.bike = character.bike = bike;
		character.bikeTrans = bikeObject.transform;
		bike.lookForTag = "traffic";
		// The bike starts at 150 and is capped at 180, with acceleration 1; the units are whatever
		// the Bike script uses.
		bike.startSpeed = 150;
		bike.topSpeed = 180;
		bike.acceleration = 1;
		// Anim takes name and length pairs, so bikeAcclerate (2 s) becomes the default clip and
		// bikeBrake (1 s) is added beside it.
		bike.bikeAnim = Anim(bikeObject, "bikeAcclerate", 2f, "bikeBrake", 1f);
		Transform models = Obj("Models", bikeObject.transform).transform;
		// Three models share one child layout and all start hidden; game.bikesModel keeps them in
		// order, bike1 to bike3 at indices 0 to 2.
		for (int i = 1; i <= 3; i++)
		{
			GameObject model = Obj("bike" + i, models);
			Transform body = Obj("body", model.transform).transform;
			Transform dashboard = Obj("dashboard", body).transform;
			// These dashboard texts keep the default alpha 1, so the host can print them while
			// their model is active.
			Text("Meter", dashboard, "0.0 Km");
			Text("Speed", dashboard, "0 Km/Hr");
			Obj("nitroEffect", body).SetActive(false);
			Text("Check Point Timer", body, "").gameObject.SetActive(false);
			model.SetActive(false);
			game.bikesModel.Add(model);
		}
		// Only the first model's meshes are wired into the bike. The GetChild(0) calls depend on
		// creation order: body is the model's first child and dashboard is the body's first child.
		// Creating another child before either one would change what these lookups find.
		Transform firstBody = game.bikesModel[0].transform.GetChild(0);
		bike.distance = firstBody.GetChild(0).FindChild("Meter").GetComponent<tk2dTextMesh>();
		bike.speedShow = firstBody.GetChild(0).FindChild("Speed").GetComponent<tk2dTextMesh>();
		bike.checkPointTimer = firstBody.FindChild("Check Point Timer").GetComponent<tk2dTextMesh>();
		bike.nitroAnim = firstBody.FindChild("nitroEffect").gameObject;
		// The head point sits 0.2 behind the bike's origin, and the raycast point sits 0.8 up and
		// 1 ahead.
		bike.headParent = Obj("HeadPoint", bikeObject.transform, 0, 0, -0.2f).transform;
		bike.rayCastPoint = Obj("RayCastPoint", bikeObject.transform, 0, 0.8f, 1).transform;
		bike.roatationController = bikeObject.transform;
		bike.jumpCollider = Obj("JumpCollider", bikeObject.transform);
		bike.glassCrack = Obj("GlassCrack", bikeObject.transform);
		bike.nitroEffectGameObject = Obj("NitroEffect", bikeObject.transform);
		bike.nitroEffect = bike.nitroEffectGameObject.AddComponent<tk2dSprite>();
		bike.dustParticle = Obj("Dust", bikeObject.transform).AddComponent<ParticleSystem>();
		GameObject hands = Obj("Hands", bikeObject.transform);
		// The hand clips start with bike_run (1 s) as default; each turn start or reverse clip
		// lasts 0.5 s.
		game.handAnim = Anim(hands, "bike_run", 1f, "bike_left_turn_start", 0.5f, "bike_left_turn_reverse", 0.5f,
			"bike_right_turn_start", 0.5f, "bike_right_turn_reverse", 0.5f, "bike_jump", 1f, "bike_brake", 0.8f, "bike_kilch", 1.5f);
		hands.AddComponent<bikeHandAnim>();

		// The head sits at the rider's feet (CharacterHead.reset puts it there); its view is 1.6 above.
		GameObject headObject = Obj("Head", characterObject.transform);
		// The head's trigger is a 0.3 cube centred 1.6 up, at view height, because the head object
		// itself is at the rider's feet.
		Box(headObject, new Vector3(0, 1.6f, 0), new Vector3(0.3f, 0.3f, 0.3f), true).gameObject.AddComponent<Rigidbody>().isKinematic = true;
		CharacterHead head = headObject.AddComponent<CharacterHead>();
		root.chartcterHead = character.head = head;
		character.headTrans = headObject.transform;
		head.character = character;
		head.stored = control.target;
		head.cardBoardHead = gvrHead;
		// pesudoHead and rotatingHead are the same transform. CameraShake is nested under it and
		// the Camera under that, so shake offsets add to head rotation before reaching the HUD and
		// gaze caster.
		head.rotatingHead = Obj("RotatingHead", headObject.transform, 0, 1.6f, 0).transform;
		head.pesudoHead = head.rotatingHead;
		head.cameraShake = Obj("CameraShake", head.rotatingHead).transform;
		Transform hud = Obj("Camera", head.cameraShake).transform;
		// The host's look command aims from this gaze caster's position whenever one exists.
		hud.gameObject.AddComponent<gazeCaster>();

		// The in-game texts start at alpha 0, and the host prints only text meshes with alpha
		// above 0, so they show up once the game raises their alpha.
		bike.inGameText = Text("InGameText", hud, "", 0);
		bike.inGameTextBigger = Text("InGameTextBigger", hud, "", 0);
		game.crossHair = Obj("CrossHair", hud);
		tk2dSprite crossHair = game.crossHair.AddComponent<tk2dSprite>();
		game.gazePointer = Obj("GazePointer", hud);
		game.cardBoardTrigger = Obj("CardboardTrigger", hud);
		// The black and flash-light sprites start fully transparent.
		game.blackSprite = Sprite("Black", hud, 0);
		character.fotParent = Obj("FotPoint", hud, 0, 0, 2).transform;
		character.flashLight = Sprite("FlashLight", hud, 0);
		GameObject countdown = Obj("Countdown", hud);
		countdown.AddComponent<setactivechild>();
		// Count3, Count2, Count1 and CountGo! are created in that order as children of Countdown,
		// and each starts inactive.
		foreach (string step in new[] { "3", "2", "1", "Go!" })
			Text("Count" + step, countdown.transform, step).gameObject.SetActive(false);
		game.tutorialBus = Obj("Tutorial", hud);
		// The four tutorial meshes start at alpha 0 under an inactive Tutorial object; the same
		// array becomes TextManager.tutText below.
		tk2dTextMesh[] tutorial = new tk2dTextMesh[4];
		for (int i = 0; i < 4; i++) tutorial[i] = Text("TutorialText" + i, game.tutorialBus.transform, "", 0);
		game.tutorialBus.SetActive(false);

		// Services on the root and their objects.
		TextManager text = rootObject.AddComponent<TextManager>();
		root.text = text;
		// TextManager gets a back reference to the root along with the three tables.
		text.refs = root;
		text.English = English;
		text.german = German;
		text.spanish = Spanish;
		text.tutText = tutorial;

		playerPrefs prefs = rootObject.AddComponent<playerPrefs>();
		root.Prefs = prefs;
		// The purchase message has alpha 0 and starts inactive, so the host shows nothing until
		// the game turns it on and raises its alpha.
		prefs.message = Text("PurchaseMessage", hud, "Purchase successful!", 0);
		prefs.message.gameObject.SetActive(false);

		AudioLibrary audio = Obj("Audio", null).AddComponent<AudioLibrary>();
		root.audioHandler = audio;
		// Each audio source sits on its own child of the Audio object.
		audio.Police = Source("PoliceAudio", audio.transform);
		audio.random = Source("RandomAudio", audio.transform);
		audio.bikeAudio = Source("BikeAudio", audio.transform);
		audio.bikeAudioOtherSingleTon = Source("BikeAudioOther", audio.transform);
		audio.BgSound = Source("BgSound", audio.transform);
		audio.SFX = Source("SFX", audio.transform);
		audio.lightSpeakerGreen = Obj("SpeakerGreen", audio.transform);
		audio.lightSpeakerRed = Obj("SpeakerRed", audio.transform);
		// The two red speaker objects start inactive, while both green ones stay active.
		audio.lightSpeakerRed.SetActive(false);
		audio.lightSpeakerGreenSFX = Obj("SpeakerGreenSFX", audio.transform);
		audio.lightSpeakerRedSFX = Obj("SpeakerRedSFX", audio.transform);
		audio.lightSpeakerRedSFX.SetActive(false);
		// Each bike model gets its own ten-clip set, and the bike starts with bike1's.
		audio.bike1Clips = BikeClips("bike1");
		audio.bike2Clips = BikeClips("bike2");
		audio.bike3Clips = BikeClips("bike3");
		bike.bikeSound = audio.bike1Clips;
		// Clip lengths are in seconds; garage music at 90 s becomes 3,969,000 samples at 44,100
		// Hz.
		audio.bikeCrash = Clip("bikeCrash", 2);
		audio.bikeNitro = Clip("bikeNitro", 4);
		audio.backGroundMusicGarage = Clip("garageMusic", 90);
		audio.inGame = Clip("inGameIntro", 8);
		audio.inGameLoop = Clip("inGameLoop", 60);
		audio.selectionSound = Clip("selection", 0.3f);
		// Audio_Randomiser gets its AudioSource on the same object and three ambient clips, and
		// plays on its own.
		Audio_Randomiser ambient = Obj("Ambient", audio.transform).AddComponent<Audio_Randomiser>();
		ambient.gameObject.AddComponent<AudioSource>();
		ambient.sounds = new[] { Clip("wind", 4.7f), Clip("birds", 3), Clip("dog", 2) };
		ambient.playAutomatically = true;

		AchivementHandler achievements = rootObject.AddComponent<AchivementHandler>();
		root.Achivement = achievements;
		achievements.refs = root;
		// The empty and filled stars have no parent and start at alpha 1. They differ only in
		// spriteId: filled is set to 1, and empty keeps the default.
		achievements.empty = Sprite("StarEmpty", null, 1);
		achievements.filled = Sprite("StarFilled", null, 1);
		achievements.filled.spriteId = 1;
		// The three medal notifications sit on the HUD at alpha 0.
		achievements.bronzeNotification = Sprite("BronzeNotification", hud, 0);
		achievements.silverNotification = Sprite("SilverNotification", hud, 0);
		achievements.goldNotification = Sprite("GoldNotification", hud, 0);

		InAppBridge inApp = rootObject.AddComponent<InAppBridge>();
		root.inAppBri = inApp;
		// The connection check points at the local machine.
		inApp.connectionCheckHost = "localhost";
		// Each product's key doubles as its store SKU. The garage buy buttons and the time-trail
		// buy button pass these same strings, so renaming one here means renaming it there.
		foreach (string key in new[] { "bike_ride_blue_bike", "bike_ride_orange_bike", "bike_ride_time_trail" })
			inApp.productsList.Add(new InAppBridge.product { key = key, playStoreSku = key });

		Notifier notifier = Obj("Notifier", hud).AddComponent<Notifier>();
		root.notifier = notifier;
		// The notifier has a normal and a sticky sprite and text pair, all at alpha 0; its sticky
		// dismisser starts inactive.
		notifier.sprite = Sprite("NoticeBack", notifier.transform, 0);
		notifier.textMesh = Text("Notice", notifier.transform, "", 0);
		notifier.spriteSticky = Sprite("StickyBack", notifier.transform, 0);
		notifier.textMeshSticky = Text("StickyNotice", notifier.transform, "", 0);
		notifier.stickyDismisser = Obj("StickyDismisser", notifier.transform);
		notifier.stickyDismisser.SetActive(false);

		ImerseVrAds ads = rootObject.AddComponent<ImerseVrAds>();
		root.ads = ads;
		// With no parent, the window's position (0, 1.5, 3) is in world space. Its two buttons
		// start inactive along with it.
		ads.adsWindow = Obj("AdsWindow", null, 0, 1.5f, 3);
		Gaze(Obj("WatchAd", ads.adsWindow.transform), null, null, () => ads.WatchAd(ImerseVrAds.PLACEMENT_ID));
		// Below the watch button, so that the two stay apart as the window turns to the head.
		Gaze(Obj("CloseAds", ads.adsWindow.transform, 0, -1.5f, 0), null, null, ads.hideAdsWindow);
		ads.adsWindow.SetActive(false);

		// The order here matters. BuildGarage reads root.text, audioHandler, gamePad and
		// Achivement, all set above. BuildRoad sets game.Enviorment and returns the follower that
		// BuildPolice hangs its markers on. BuildPools needs root.Bike and the PoliceEvent that
		// BuildPolice stores.
		BuildGarage(root, crossHair);
		BuildPolice(root, BuildRoad(root));
		BuildPools(root);

		SplashScreen splash = Obj("Splash", hud).AddComponent<SplashScreen>();
		// The background outlives the splash, so that its fade-out runs.
		splash.bg = Sprite("SplashBack", hud, 1);
		// Two splash images, each with a 1 s fade and a 1.5 s hold, and both starting at alpha 0.
		splash.images = new[] {
			new SplashScreen.image { sprite = Sprite("Logo", splash.transform, 0), fadeTime = 1, persistTime = 1.5f },
			new SplashScreen.image { sprite = Sprite("Title", splash.transform, 0), fadeTime = 1, persistTime = 1.5f } };

		// BuildHelpers reads game.Garage, so it must run after BuildGarage.
		BuildHelpers(root, hud);

		// This runs last so that the list covers gaze buttons from every builder.
		// FindObjectsOfType returns only active objects, so buttons already under inactive parents
		// (the ads window, buyNowCall, TimeTrailBuy) are not in the list.
		root.buttons.buttons = Object.FindObjectsOfType<gazeInteract>();
		return root;
	}

	// The helpers that no code names, each placed once where its fields point.
	static void BuildHelpers(Root root, Transform hud)
	{
		// Most helper positions below are relative to the garage.
		Transform garage = root.game.Garage.transform;
		Obj("BikeShadow", null).AddComponent<posFollower>().parent = root.Bike.transform;
		CamerFollow compass = Obj("Compass", null).AddComponent<CamerFollow>();
		compass.parent = hud;
		// The compass follows the HUD with only its y and w flags set.
		compass.y = compass.w = true;
		// The poster sits 3 up and 8 ahead in the garage, with the HUD camera as its target.
		Obj("Poster", garage, 0, 3, 8).AddComponent<lookAt>().target = hud;
		Obj("Fly", garage, 2, 2.5f, 4).AddComponent<wanderer>().range = 0.5f;
		roach bug = Obj("Roach", garage, -2, 0, 3).AddComponent<roach>();
		bug.sprite = Sprite("RoachSprite", bug.transform, 1);
		bug.spriteAnimator = bug.sprite.gameObject.AddComponent<tk2dSpriteAnimator>();
		// The roach moves at speed 0.01 with life 1 and spawn range 0.5; its sprite is fully
		// visible.
		bug.speed = 0.01f;
		bug.life = 1;
		bug.spawnRange = 0.5f;
		// The FPS counter writes into a visible text, so its updates reach the host's output.
		Obj("FpsCounter", hud).AddComponent<fpsCounter>().print = Text("Fps", hud, "");

		// A gaze button whose click sends "test" to the random message beside it.
		GameObject dice = Obj("Dice", garage, 5, 0.5f, 1);
		// The dice has a visible text for dfgdgf and a MessegeSender with two messages; clicking
		// it calls sendMsg.
		dice.AddComponent<dfgdgf>().msg = Text("DiceText", dice.transform, "");
		MessegeSender sender = dice.AddComponent<MessegeSender>();
		sender.message = "test";
		sender.message1 = "testEditor";
		Gaze(dice, null, null, sender.sendMsg);

		GameObject blink = Obj("Blink", garage, -4, 3, 6);
		Obj("BlinkA", blink.transform);
		Obj("BlinkB", blink.transform);
		blink.AddComponent<sdasd>();
		// The lamp starts inactive, and the Lights helper gets it as its only object.
		GameObject lamp = Obj("Lamp", garage, 0, 4, 0);
		lamp.SetActive(false);
		Obj("Lights", garage).AddComponent<setActiveOnStart>().objects = new[] { lamp };
		Obj("EditorMarker", garage).AddComponent<deactiveOnStart>();
		EventHelper events = Obj("EventHelper", garage).AddComponent<EventHelper>();
		// EventHelper gets three trigger transforms, all at its origin.
		events.triggers = new Transform[3];
		for (int i = 0; i < 3; i++) events.triggers[i] = Obj("EventTrigger" + i, events.transform).transform;
	}

	/// <summary>
	/// The one cross-hair sprite is shared by the showroom, mode selection and environment
	/// selection.
	/// </summary>
	static void BuildGarage(Root root, tk2dSprite crossHair)
	{
		GameManager game = root.game;
		game.Garage = Obj("Garage", null);
		Transform garage = game.Garage.transform;
		garageBike showroom = game.Garage.AddComponent<garageBike>();
		showroom.crossHair = crossHair;
		showroom.sound = Clip("bikeFocus", 0.5f);
		showroom.showRoom = new Material();
		showroom.Pooster = new Material();
		showroom.showroomColor = Color.white;
		showroom.colorDull = new Color(0.3f, 0.3f, 0.3f);
		// BuyNow starts at alpha 0, and TextManager's buyNow array holds just this mesh.
		showroom.buyNow = Text("BuyNow", garage, "", 0);
		root.text.buyNow = new[] { showroom.buyNow };
		root.text.skills = Text("Skills", garage, "");
		// The buy group sits at (0, 2.5, 5), with the blue bike button 1 to the left and orange 1
		// to the right; the whole group starts inactive.
		showroom.buyNowCall = Obj("buyNowCall", garage, 0, 2.5f, 5);
		Gaze(Obj("buyBlueBike", showroom.buyNowCall.transform, -1, 0, 0), null, null, () => showroom.buyNowBike("bike_ride_blue_bike"));
		Gaze(Obj("buyOrangeBike", showroom.buyNowCall.transform, 1, 0, 0), null, null, () => showroom.buyNowBike("bike_ride_orange_bike"));
		showroom.buyNowCall.SetActive(false);

		showroom.rootBikes = Obj("bikes", garage).transform;
		List<Collider> bikes = new List<Collider>();
		// The showroom bikes sit at x (i − 2) × 3, which is −3, 0 and 3, each 0.4 up and 5 ahead.
		for (int i = 1; i <= 3; i++)
		{
			// The copy gives each lambda its own id. Capturing i directly would make every lambda
			// read the shared loop variable, which is 4 once the loop ends.
			int bikeId = i;
			GameObject bike = Obj("bike" + i, showroom.rootBikes, (i - 2) * 3, 0.4f, 5);
			// Gazing at a bike fires bikeFocused on enter and also bikeSelected through onFocus; a
			// click calls bikeSelected as well.
			gazeInteract gaze = Gaze(bike, () => showroom.bikeFocused(bikeId), showroom.bikeOutFocused, () => showroom.bikeSelected(bikeId));
			gaze.onFocus.AddListener(() => showroom.bikeSelected(bikeId));
			gaze.loadingSprite = Sprite("Loading" + i, bike.transform, 1);
			// This is the collider that Gaze just added, so showroom.bikes[0..2] lines up with
			// bike ids 1 to 3.
			bikes.Add(bike.GetComponent<Collider>());
		}
		showroom.bikes = bikes.ToArray();

		// Mode selection sits at (0, 2, 6); its gear button is 2 higher and plays the 2 s gear
		// clip.
		modeSelection modes = Obj("Modes", garage, 0, 2, 6).AddComponent<modeSelection>();
		root.modeselection = modes;
		modes.crossHair = crossHair;
		modes.showRoom = showroom.showRoom;
		GameObject gear = Obj("Gear", garage, 0, 4, 6);
		modes.GearAnim = Anim(gear, "gear", 2f);
		Gaze(gear, modes.onFocusEnter, modes.onFocusExit, modes.showModes);
		modes.gameMOde = Anim(Obj("GameMode", garage), "gameMode", 1f);
		modes.sideCollider = Obj("SideCollider", garage);
		modes.blackOut = Obj("BlackOut", garage);
		Sprite("BlackOutLeft", modes.blackOut.transform, 0);
		Sprite("BlackOutRight", modes.blackOut.transform, 0);
		// Just in front of the time button, so that while it is shown it takes the gaze first.
		modes.timeTrailBuy = Obj("TimeTrailBuy", garage, 2, 2, 5);
		Gaze(modes.timeTrailBuy, null, null, () => root.inAppBri.purchase("bike_ride_time_trail"));
		modes.timeTrailBuy.SetActive(false);
		modes.text = Text("ModeText", garage, "", 0);
		modes.livestext = Text("LivesText", garage, "");
		// There are three life objects, named Life1 to Life3.
		modes.lives = new GameObject[3];
		for (int i = 0; i < 3; i++) modes.lives[i] = Obj("Life" + (i + 1), garage);
		modes.bikes = showroom.rootBikes.gameObject;
		modes.modes = modes.gameObject;
		// The mode buttons sit at local x −2, 0 and 2 under Modes, which puts them at garage (−2,
		// 2, 6), (0, 2, 6) and (2, 2, 6).
		Gaze(Obj("single", modes.transform, -2, 0, 0), modes.onFocusEnter, modes.onFocusExit, modes.modeChangeSingle);
		Gaze(Obj("double", modes.transform, 0, 0, 0), modes.onFocusEnter, modes.onFocusExit, modes.modeChangeDouble);
		Gaze(Obj("time", modes.transform, 2, 0, 0), modes.onFocusEnter, modes.onFocusExit, modes.modeChangeTime);

		// The environment buttons hang under EnvSelection: desert at its origin and snow 2 ahead.
		EnvSelection envs = Obj("EnvSelection", garage, -5, 3, 3).AddComponent<EnvSelection>();
		envs.crossHair = crossHair;
		envs.EnvAnim = Anim(envs.gameObject, "env", 1f);
		GameObject envButton = Obj("Env", garage, -5, 1.6f, 3);
		envs.mazineAnim = Anim(envButton, "mazine", 2f);
		Gaze(envButton, null, null, envs.showEnv);
		Gaze(Obj("desert", envs.transform, 0, 0, 0), envs.onFocusEnter, envs.onFocusExit, envs.envDesert);
		Gaze(Obj("snow", envs.transform, 0, 0, 2), envs.onFocusEnter, envs.onFocusExit, envs.envSnow);

		AudioLibrary audio = root.audioHandler;
		// The two speaker toggles sit at x 5, one at head height 1.6 and one at 3.
		Gaze(Obj("Speaker", garage, 5, 1.6f, 3), null, null, audio.toggleAudioLister);
		Gaze(Obj("SpeakerSFX", garage, 5, 3, 3), null, null, audio.toggleSFX);

		gamepadMapper mapper = Obj("GamepadMapper", garage, -5, 3, -1).AddComponent<gamepadMapper>();
		mapper.gamepadBridge = root.gamePad.GetComponent<controllerGamepadBridge>();
		mapper.elements = Obj("MapperElements", mapper.transform);
		mapper.msgMesh = Text("MapperMessage", mapper.elements.transform, "press the button higligted with \nred on your gamepad");
		mapper.highlighter = Sprite("Highlighter", mapper.elements.transform, 1);
		mapper.buttonsHighligterTransform = new Transform[4];
		// Button markers sit at local x i − 1.5, giving −1.5, −0.5, 0.5 and 1.5, each 1 below. The
		// highlighter starts on Button0. The host prints the message's line break as a space.
		for (int i = 0; i < 4; i++) mapper.buttonsHighligterTransform[i] = Obj("Button" + i, mapper.elements.transform, i - 1.5f, -1, 0).transform;
		mapper.highlighter.transform.position = mapper.buttonsHighligterTransform[0].position;
		mapper.redColor = Color.red;
		mapper.greenColor = Color.green;
		GameObject configure = Obj("ConfigureGamepad", garage, -5, 1.6f, -1);
		mapper.btnMesh = Text("ConfigureGamepadText", configure.transform, "Configure gamepad");
		Gaze(configure, null, null, mapper.toggle);

		// The main menu, behind the rider.
		GameObject menu = Obj("Menu", garage, 0, 1.6f, -4);
		menu.AddComponent<Menu>();
		menuButtons menuButtons = menu.AddComponent<menuButtons>();
		// The menu buttons sit at x −3, −1, 1 and 3 along the menu.
		Gaze(Obj("playVR", menu.transform, -3, 0, 0), null, null, menuButtons.playVR);
		Gaze(Obj("playNormal", menu.transform, -1, 0, 0), null, null, menuButtons.playNormal);
		Gaze(Obj("reduceBrightness", menu.transform, 1, 0, 0), null, null, menuButtons.reduceBrightness);
		Gaze(Obj("increaseBrightness", menu.transform, 3, 0, 0), null, null, menuButtons.increaseBrightness);

		AchivementHandler achievements = root.Achivement;
		// The three stars are fully visible, while the three medals start inactive.
		achievements.stars = new[] { Sprite("Star1", garage, 1), Sprite("Star2", garage, 1), Sprite("Star3", garage, 1) };
		achievements.bronze = Obj("Bronze", garage);
		achievements.silver = Obj("Silver", garage);
		achievements.gold = Obj("Gold", garage);
		foreach (GameObject medal in new[] { achievements.bronze, achievements.silver, achievements.gold })
			medal.SetActive(false);
	}

	/// <summary>
	/// Returns the follower transform, which BuildPolice uses as the anchor for the van's markers.
	/// </summary>
	static Transform BuildRoad(Root root)
	{
		GameManager game = root.game;
		game.Enviorment = Obj("Enviorment", null);
		game.skyBox = Obj("SkyBox", null);
		// The road hangs under Enviorment, and its LensFlare serves as Mood.
		RoadManager road = Obj("Road", game.Enviorment.transform).AddComponent<RoadManager>();
		game.road = road;
		road.Mood = road.gameObject.AddComponent<LensFlare>();
		// Each environment has a fog and a mood colour; the mood colours carry alpha 0.3, and the
		// nitro mood 0.5.
		road.desertFog = new Color(0.9f, 0.8f, 0.6f);
		road.desertMood = new Color(1, 0.9f, 0.7f, 0.3f);
		road.snowFog = new Color(0.9f, 0.9f, 1);
		road.snowMood = new Color(0.8f, 0.9f, 1, 0.3f);
		road.nitroMood = new Color(0.3f, 0.5f, 1, 0.5f);
		road.desert = Obj("Desert", game.Enviorment.transform).transform;
		road.snow = Obj("Snow", game.Enviorment.transform).transform;
		road.vehicleHolder = Obj("Traffic", game.Enviorment.transform).transform;
		road.lanes = Lanes();

		// Six identical parts, each created at height 5000 and 100 long (endPoint at z 100). Along
		// a part come checkPointStarter at z 30, randomizer at 50, checkPoint at 60 and the
		// mode-two checkpoint at 70.
		for (int p = 0; p < 6; p++)
		{
			RoadPart part = Obj("p1 (" + p + ")", road.transform, 0, 5000, 0).AddComponent<RoadPart>();
			Transform t = part.transform;
			part.manager = road;
			part.selfTransform = t;
			part.lanes = Lanes();
			part.desertEnv = Obj("desertEnv", t);
			part.snowEnv = Obj("snowEnv", t);
			part.endPoint = Obj("endPoint", t, 0, 0, 100).transform;
			part.randomizerObject = Trigger("randomizerTrigger", t, 50, road.setUpNextPart);
			part.checkPointStarter = Trigger("checkPointStarter", t, 30, road.startCheckPoint);
			part.checkPoint = Trigger("checkPoint", t, 60, road.checkPointTrigger);
			part.checkPointMode2 = Obj("checkPointMode2", t, 0, 1, 70);
			// The mode-two checkpoint is tagged and reacts through disableSelfOnHit instead of
			// RoadPartTrigger; it matches the Trigger boxes' size.
			part.checkPointMode2.tag = "Check_Point";
			Box(part.checkPointMode2, Vector3.zero, new Vector3(24, 4, 1), true);
			part.checkPointMode2.AddComponent<disableSelfOnHit>().onHit.AddListener(road.checkPointMode2);
			// All three checkpoint objects start inactive.
			foreach (GameObject checkpoint in new[] { part.checkPointStarter, part.checkPoint, part.checkPointMode2 })
				checkpoint.SetActive(false);
			foreach (string side in new[] { "StoperLeft", "StoperRight" })
			{
				// Stoppers sit at x ±19 and are 20 wide, so their inner faces are at ±9 and leave
				// 18 of road. Each is 95 long, centred at z 50, covering z 2.5 to 97.5.
				GameObject stopper = Obj(side, t, side == "StoperLeft" ? -19 : 19, 1, 50);
				stopper.tag = "RoadSideCollider";
				// Gaps at the seams, so the bike leaves one stopper before it meets the next.
				Box(stopper, Vector3.zero, new Vector3(20, 4, 95), true);
			}
			// One near-object holder is on the left at z 30 and the other on the right at z 70.
			part.nearObjectHolders = Obj("nearObjects", t).transform;
			Obj("near0", part.nearObjectHolders, -14, 0, 30);
			Obj("near1", part.nearObjectHolders, 14, 0, 70);
			part.desertEnvVariation = Obj("desertVariation", t).transform;
			// There are eleven desert variations (part1 to part9, part12, part13) and three snow
			// ones, all inactive.
			foreach (int v in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 12, 13 })
				Obj("part" + v, part.desertEnvVariation).SetActive(false);
			part.snowEnvVariation = Obj("snowVariation", t).transform;
			for (int v = 1; v <= 3; v++) Obj("snow" + v, part.snowEnvVariation).SetActive(false);
			part.trafficLanes = Obj("trafficLanes", t);
			part.lanesHolder = Obj("lanes", t).transform;
			// Holders 0 and 1 run against the rider (double track), 4 and 5 with the rider (single track).
			float[] laneX = { -7, -3, 3, 7, -7, -3 };
			// Each holder gets five points at z 10, 30, 50, 70 and 90; only holders 0 and 1 are
			// turned 180°.
			for (int l = 0; l < 6; l++)
			{
				Transform lane = Obj("lane" + l, part.lanesHolder, laneX[l], 0, 0).transform;
				for (int z = 10; z < 100; z += 20)
					Obj("point" + z, lane, 0, 0, z).transform.localEulerAngles = new Vector3(0, l < 2 ? 180 : 0, 0);
			}
			road.parts.Add(part);
		}

		// The follower gets the bike as its parent field, with all four flags set.
		rotFollow follower = Obj("Follower", null).AddComponent<rotFollow>();
		follower.parent = root.Bike.transform;
		follower.x = follower.y = follower.z = follower.w = true;
		// The traffic limiter is 40 behind the follower: a 40 × 10 × 2 trigger with a kinematic
		// Rigidbody so its contacts register.
		GameObject limiter = Obj("trafficLimiter", follower.transform, 0, 0, -40);
		limiter.tag = "trafficLimiter";
		Box(limiter, Vector3.zero, new Vector3(40, 10, 2), true).gameObject.AddComponent<Rigidbody>().isKinematic = true;
		return follower.transform;
	}

	static void BuildPolice(Root root, Transform follower)
	{
		// PoliceEvent lives on the root object; BuildPools later wires the alarm pickup to it.
		PoliceEvent police = root.gameObject.AddComponent<PoliceEvent>();
		root.policeIntatiate = police;
		// Markers relative to the follower: forward 12 ahead, back 15 behind, and left and right
		// 3.5 to each side with 2 × 3 × 6 trigger boxes.
		Transform forward = Obj("forward", follower, 0, 0, 12).transform;
		Transform back = Obj("back", follower, 0, 0, -15).transform;
		Transform left = Obj("left", follower, -3.5f, 0, 0).transform;
		Transform right = Obj("right", follower, 3.5f, 0, 0).transform;
		Box(left.gameObject, Vector3.zero, new Vector3(2, 3, 6), true);
		Box(right.gameObject, Vector3.zero, new Vector3(2, 3, 6), true);
		PoliceVan van = PoliceVan(root, forward, back, left, right);
		// The event keeps both the van and its second model's object.
		police.policeVanInstance = van.gameObject;
		police.policeVanInstanceduo = van.vanChildTransform.gameObject;
	}

	// One van that drives two models: its own, and the second van's (the dual attack's vanChild).
	static PoliceVan PoliceVan(Root root, Transform forward, Transform back, Transform left, Transform right)
	{
		// The van hangs under Enviorment, so BuildRoad must already have run.
		GameObject vanObject = Obj("PoliceVan", root.game.Enviorment.transform);
		// The van's trigger is 2 × 2 × 5 with its centre 1 up, and it has a kinematic Rigidbody.
		Box(vanObject, new Vector3(0, 1, 0), new Vector3(2, 2, 5), true).gameObject.AddComponent<Rigidbody>().isKinematic = true;
		PoliceVan van = vanObject.AddComponent<PoliceVan>();
		van.forward = forward;
		van.back = back;
		van.left = left;
		van.right = right;
		van.vanHolder = Obj("vanHolder", vanObject.transform).transform;
		van.vanChildTransform = Obj("PoliceVan2", vanObject.transform).transform;
		// Each light and tyre pair is split: the first belongs to vanHolder and the second to the
		// PoliceVan2 child.
		van.flashLightRed = Obj("flashRed", van.vanHolder);
		van.flashLightBlue = Obj("flashBlue", van.vanHolder);
		van.flashLightRed2 = Obj("flashRed2", van.vanChildTransform);
		van.flashLightBlue2 = Obj("flashBlue2", van.vanChildTransform);
		van.backLight = Obj("backLight", van.vanHolder);
		van.backLight2 = Obj("backLight2", van.vanChildTransform);
		van.tyre1 = Anim(Obj("tyre1", van.vanHolder), "tyre", 0.5f);
		van.tyre2 = Anim(Obj("tyre2", van.vanHolder), "tyre", 0.5f);
		van.tyre3 = Anim(Obj("tyre3", van.vanChildTransform), "tyre", 0.5f);
		van.tyre4 = Anim(Obj("tyre4", van.vanChildTransform), "tyre", 0.5f);
		// turnVan's default clip is SideChase (5 s); the dual-attack clips last 3.5 s, the same as
		// vanChild's two clips.
		van.turnVan = Anim(van.vanHolder.gameObject, "SideChase", 5f, "PoliceVanSlips1", 5f, "PoliceVanSlips2", 5f,
			"DualAttackPoliceVan1", 3.5f, "DualAttack1PoliceVan1", 3.5f);
		van.vanChild = Anim(van.vanChildTransform.gameObject, "DualAttackPoliceVan", 3.5f, "DualAttack1PoliceVan", 3.5f);
		van.audio = vanObject.AddComponent<AudioSource>();
		// The Mask is the traffic layer, 1024.
		van.Mask = 1 << TrafficLayer;
		// The second model and the van itself both start inactive.
		van.vanChildTransform.gameObject.SetActive(false);
		vanObject.SetActive(false);
		return van;
	}

	static void BuildPools(Root root)
	{
		// There are three pools: vehicles, road objects and common objects.
		root.vehiclePool = Obj("VehiclePool", null).AddComponent<Pool>();
		root.objectsPool = Obj("ObjectsPool", null).AddComponent<Pool>();
		root.commonPool = Obj("CommonPool", null).AddComponent<Pool>();

		// Eleven vehicle prefabs, v2 to v12, go into the vehicle pool.
		for (int v = 2; v <= 12; v++)
			Prefab(root.vehiclePool, Vehicle("v" + v, root));
		// The nitro and alarm pickups share the vehicle pool. UnityEvent calls listeners in the
		// order they were added, so a pickup hides itself before the nitro boost or alarm count
		// runs.
		GameObject nitro = Pickup(root.vehiclePool, "Nitro");
		nitro.GetComponent<disableSelfOnHit>().onHit.AddListener(root.Bike.nitroBoost);
		GameObject alarm = Pickup(root.vehiclePool, "Alarm");
		alarm.GetComponent<disableSelfOnHit>().onHit.AddListener(root.policeIntatiate.collectAbleItem);

		// The FOT prefab holds a visible "Close Call!" text, the same string as English[1].
		PoolObject fot = Prefab(root.commonPool, Obj("FOT", null));
		fot.fotObject = fot.gameObject.AddComponent<FOTobject>();
		Text("FOTText", fot.transform, "Close Call!");

		// Each area adds a police station and a railway, so the objects pool ends up with four of
		// these plus the barricades: five prefabs.
		foreach (string area in new[] { "desert", "snow" })
		{
			GameObject station = Obj(area + "_PoliceStation", null);
			PoliceCarDemo demo = station.AddComponent<PoliceCarDemo>();
			demo.tranformPostion = Obj("van", station.transform).transform;
			// Short enough that the chase begins while the station's part is still on the road.
			demo.PoliceVan = Anim(demo.tranformPostion.gameObject, "PoliceVan", 1.2f);
			// Both station tyres play the same 0.5 s tyre clip.
			demo.tyre1 = Anim(Obj("tyre1", demo.tranformPostion), "tyre", 0.5f);
			demo.tyre2 = Anim(Obj("tyre2", demo.tranformPostion), "tyre", 0.5f);
			demo.flashLight = station.AddComponent<LensFlare>();
			demo.audioSiren = station.AddComponent<AudioSource>();
			// A 30-wide trigger centred at x 14 calls demo.start when charHitInvoker reports a
			// hit.
			HitTrigger("startTrigger", station.transform, new Vector3(14, 0, 0), new Vector3(30, 4, 2), demo.start);
			Prefab(root.objectsPool, station);

			GameObject railway = Obj(area + "_RailWayObject", null);
			railWayTrack rail = railway.AddComponent<railWayTrack>();
			rail.railBarricates = Anim(Obj("barricates", railway.transform), "barricates", 2f);
			rail.backTrigger = Obj("backTrigger", railway.transform);
			rail.backTrigger.SetActive(false);
			rail.audio = railway.AddComponent<AudioSource>();
			rail.railAudio = Source("railAudio", railway.transform);
			// The rail trigger sits 20 behind the railway's origin, on the same x and width as the
			// station trigger.
			HitTrigger("railTrigger", railway.transform, new Vector3(14, 0, -20), new Vector3(30, 4, 2), rail.startRail);
			Prefab(root.objectsPool, railway);
		}
		GameObject barricades = Obj("PoliceBarricates", null, 0, 0, 0);
		// Blocks the road from the left stopper to x = 3, leaving a way through on the right.
		GameObject barrier = Obj("barrier", barricades.transform, 11, 0, 0);
		// traffic is the tag bike.lookForTag names, so the barrier carries the same tag as the
		// traffic vehicles.
		barrier.tag = "traffic";
		Box(barrier, Vector3.zero, new Vector3(12, 2, 1), true);
		Prefab(root.objectsPool, barricades);
	}

	/// <summary>
	/// Builds one traffic vehicle prefab, with a solid body and hit triggers around it.
	/// </summary>
	static GameObject Vehicle(string name, Root root)
	{
		GameObject vehicleObject = Obj(name, null);
		vehicleObject.tag = "traffic";
		// Layer 10 matches game.trafficLayer and the van's Mask.
		vehicleObject.layer = TrafficLayer;
		// The body is a solid 2 × 1.5 × 4 box with its base at y 0, so it spans z −2 to 2.
		Box(vehicleObject, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4), false);
		// Kinematic, as the bike's, so that the vehicle's own triggers meet what is ahead.
		vehicleObject.AddComponent<Rigidbody>().isKinematic = true;
		TrafficVehicle vehicle = vehicleObject.AddComponent<TrafficVehicle>();
		vehicle.audios = vehicleObject.AddComponent<AudioSource>();
		vehicle.rayCast = Obj("rayCast", vehicleObject.transform, 0, 0.75f, 2).transform;
		vehicle.Indicatorleft = Obj("IndicatorLeft", vehicleObject.transform);
		vehicle.Indicatorright = Obj("IndicatorRight", vehicleObject.transform);
		vehicle.jumpReSetting = Obj("jumpReSetting", vehicleObject.transform);
		vehicle.tyre1 = Anim(Obj("tyre1", vehicleObject.transform), "tyre", 0.5f);
		vehicle.tyre2 = Anim(Obj("tyre2", vehicleObject.transform), "tyre", 0.5f);
		vehicle.tyre3 = Anim(Obj("tyre3", vehicleObject.transform), "tyre", 0.5f);
		// The near-miss triggers sit at x ±1.6 and are 1.2 wide, covering 1.0 to 2.2 on each side,
		// just outside the body's 1.0 half width. Each reports adrenaline 1.
		vehicle.triggers = new[] {
			HitTrigger("closeLeft", vehicleObject.transform, new Vector3(-1.6f, 0.75f, 0), new Vector3(1.2f, 1.5f, 4), () => vehicle.reportAdrenaline(1)),
			HitTrigger("closeRight", vehicleObject.transform, new Vector3(1.6f, 0.75f, 0), new Vector3(1.2f, 1.5f, 4), () => vehicle.reportAdrenaline(1)) };
		// The stop trigger is centred at z 4 and 4 deep, covering z 2 to 6, so it starts where the
		// body ends.
		HitTrigger("stop", vehicleObject.transform, new Vector3(0, 0.75f, 4), new Vector3(2, 1.5f, 4), vehicle.stopVehicle);
		return vehicleObject;
	}

	/// <summary>
	/// Makes a pickup tagged Fuel with a 1 cube trigger centred 1 up. Its hide listener is added
	/// before the caller adds its own.
	/// </summary>
	static GameObject Pickup(Pool pool, string name)
	{
		GameObject pickup = Obj(name, null);
		pickup.tag = "Fuel";
		Box(pickup, new Vector3(0, 1, 0), new Vector3(1, 1, 1), true);
		disableSelfOnHit hit = pickup.AddComponent<disableSelfOnHit>();
		hit.onHit.AddListener(() => pickup.SetActive(false));
		Prefab(pool, pickup);
		return pickup;
	}

	/// <summary>
	/// Registers a prefab in a pool. vehicle is null for anything without a TrafficVehicle. The
	/// prefab is reparented under the pool, deactivated, and appended to the pool's list in call
	/// order.
	/// </summary>
	static PoolObject Prefab(Pool pool, GameObject prefab)
	{
		PoolObject pooled = prefab.AddComponent<PoolObject>();
		pooled.vehicle = prefab.GetComponent<TrafficVehicle>();
		prefab.transform.SetParent(pool.transform);
		prefab.SetActive(false);
		pool.prefabs.Add(pooled);
		return pooled;
	}

	/// <summary>
	/// position is local to parent; the trigger box calls action through charHitInvoker.bikeHit.
	/// </summary>
	static GameObject HitTrigger(string name, Transform parent, Vector3 position, Vector3 size, UnityAction action)
	{
		GameObject trigger = Obj(name, parent, position.x, position.y, position.z);
		Box(trigger, Vector3.zero, size, true);
		trigger.AddComponent<charHitInvoker>().bikeHit.AddListener(action);
		return trigger;
	}

	/// <summary>
	/// Road part triggers span the road: 24 wide, 4 high and 1 thick, at y 1 and the given z.
	/// </summary>
	static GameObject Trigger(string name, Transform part, float z, UnityAction action)
	{
		GameObject trigger = Obj(name, part, 0, 1, z);
		Box(trigger, Vector3.zero, new Vector3(24, 4, 1), true);
		trigger.AddComponent<RoadPartTrigger>().bikeHit.AddListener(action);
		return trigger;
	}

	/// <summary>
	/// Each of the four lanes gets its own empty list, so path points added to one lane never show
	/// up in another.
	/// </summary>
	static RoadManager.Lane[] Lanes()
	{
		RoadManager.Lane[] lanes = new RoadManager.Lane[4];
		for (int i = 0; i < lanes.Length; i++) lanes[i].pathPoints = new List<Transform>();
		return lanes;
	}

	/// <summary>
	/// The box is solid rather than a trigger and sits on the gaze layer, so the gaze cast masked
	/// with 512 hits it. enter and exit are optional; click is always added. The returned component
	/// lets callers add listeners such as onFocus.
	/// </summary>
	static gazeInteract Gaze(GameObject target, UnityAction enter, UnityAction exit, UnityAction click)
	{
		target.layer = GazeLayer;
		Box(target, Vector3.zero, new Vector3(1.5f, 1.5f, 1.5f), false);
		gazeInteract gaze = target.AddComponent<gazeInteract>();
		if (enter != null) gaze.onGazeEnter.AddListener(enter);
		if (exit != null) gaze.onGazeExit.AddListener(exit);
		gaze.onClick.AddListener(click);
		return gaze;
	}

	/// <summary>
	/// SetParent with false keeps local values, then localPosition is set. With a null parent, x, y
	/// and z are world coordinates.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// alpha defaults to 1. Passing 0 keeps the mesh out of the host's printout until the game
	/// makes it visible.
	/// </summary>
	static tk2dTextMesh Text(string name, Transform parent, string text, float alpha = 1)
	{
		tk2dTextMesh mesh = Obj(name, parent).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.color = new Color(1, 1, 1, alpha);
		return mesh;
	}

	static tk2dSprite Sprite(string name, Transform parent, float alpha)
	{
		tk2dSprite sprite = Obj(name, parent).AddComponent<tk2dSprite>();
		sprite.color = new Color(1, 1, 1, alpha);
		return sprite;
	}

	/// <summary>
	/// clips alternates name and length, with the first name becoming the default clip. Each length
	/// must be a boxed float, written with f, because unboxing an int such as 2 throws
	/// InvalidCastException. An odd count runs past the end of the array.
	/// </summary>
	static Animation Anim(GameObject go, params object[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		for (int i = 0; i < clips.Length; i += 2)
			animation.AddClip(new AnimationClip { length = (float)clips[i + 1] }, (string)clips[i]);
		animation.clip = animation.GetClip((string)clips[0]);
		return animation;
	}

	static AudioSource Source(string name, Transform parent)
	{
		return Obj(name, parent).AddComponent<AudioSource>();
	}

	static AudioClip Clip(string name, float seconds)
	{
		// Mono at 44,100 Hz, with sample count seconds × 44,100 truncated: 2 s gives 88,200.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	// Start, idle, rev-ups, nitro, brake and cruise: the start clip plays first, the rest in turn.
	static AudioClip[] BikeClips(string bike)
	{
		// Clips are named bike_0 to bike_9 after the given prefix. The first is 2.5 s (110,250
		// samples), and the others are 1.5 s (66,150).
		AudioClip[] clips = new AudioClip[10];
		for (int i = 0; i < clips.Length; i++) clips[i] = Clip(bike + "_" + i, i == 0 ? 2.5f : 1.5f);
		return clips;
	}
}
