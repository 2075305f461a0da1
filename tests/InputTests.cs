/*
 * Checks input without the headset, with a gamepad, through the button mapping wizard, through
 * gaze and through the main menu. PC-mode scenes come from InPcGarage, and the others come from
 * RideTests' VR loading. Commands such as hold, mouse, touch, key, pad and axis play the devices.
 * Assertions read the camera target's angles, the stored preferences and whether the ride has
 * started.
 */
using UnityEngine;
using Xunit;
using static RideTests;

// Jobs 19, 20 and 21: input devices, gaze and the main menu.
public class InputTests
{
	/// <summary>
	/// Same as RideTests.InGarage with the first ride done, but built in PC mode.
	/// </summary>
	static Root InPcGarage()
	{
		Root root = RideTests.Load(true, null, Root.gameMode.Pc);
		Do("wait 7");
		return root;
	}

	/// <summary>
	/// Maps Unity's 0 to 360 degrees onto -180 to 180 so turns across zero compare correctly. For
	/// example, 350 becomes -10.
	/// </summary>
	static float Yaw(Transform view)
	{
		float y = view.localEulerAngles.y;
		return y > 180 ? y - 360 : y;
	}

	[Fact]
	public void WithoutTheHeadsetMouseAndTouchTurnTheViewAndSpaceClicksOnce()
	{
		Root root = InPcGarage();
		Transform view = Object.FindObjectOfType<controller>().target;
		Assert.False(root.cardBoard.activeSelf);
		Assert.True(root.mouseAction.activeSelf);
		float yaw = Yaw(view);
		// Mouse moves with LeftControl held turn the yaw. With LeftAlt held they give a small
		// roll, between 0.01 and 1 degree on z.
		Do("hold LeftControl", "mouse 10 0", "wait 0.1", "mouse 20 0", "wait 0.1", "mouse 30 0", "wait 0.1", "release LeftControl");
		Assert.True(Yaw(view) > yaw);
		Do("hold LeftAlt", "mouse 40 0", "wait 0.1", "release LeftAlt");
		Assert.InRange(view.localEulerAngles.z, 0.01f, 1);
		yaw = Yaw(view);
		// A 200-pixel touch drag is expected to turn the view by 15 to 25 degrees.
		Do("touch 100 100", "wait 0.1", "touch 300 100", "wait 0.1", "untouch", "wait 0.1");
		Assert.InRange(Yaw(view) - yaw, 15, 25);

		// Space acts as a tap on the gazed object: once on the speaker and once on the bike.
		Do("look Speaker", "wait 0.3", "key Space");
		Assert.True(root.audioHandler.BgSound.mute);
		Do("look bike1", "wait 0.3", "key Space");
		Assert.False(root.game.inGarage);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void APluggedInGamepadLeansTheBikeAndItsButtonsClick()
	{
		Root root = RideTests.InGarage(false);
		// After the gamepad is plugged in, JoystickButton2 clicks the gazed bike, and 9 s takes
		// the ride past its countdown.
		Do("pad Gamepad", "look bike1", "wait 0.3", "key JoystickButton2", "wait 9");
		Assert.False(root.game.inGarage);
		Assert.True(root.game.gamePadSupport && root.gamePad.activeSelf);
		Do("axis Axis1 -0.5", "wait 0.5");
		// An axis value of -0.5 is read as a leftAnalog of 0.5, and the bike's yaw moves into 270
		// to 359.
		Assert.Equal(0.5f, controller.ins.leftAnalog);
		Assert.InRange(root.Bike.transform.localEulerAngles.y, 270, 359);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheMappingWizardMapsEachButtonInTurnThenOnlyMappedButtonsClick()
	{
		Root root = RideTests.InGarage(true);
		gamepadMapper mapper = Object.FindObjectOfType<gamepadMapper>();
		GarageTests.Click("ConfigureGamepad");
		Assert.True(mapper.elements.activeSelf);
		Assert.Equal("Configuring gamepad...", mapper.btnMesh.text);
		// Slot i takes JoystickButton 5+i. After the 2.1 s message the highlighter is red again,
		// and after the fourth slot keyToConfigure comes back to 0.
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i, mapper.keyToConfigure);
			Do("key JoystickButton" + (5 + i));
			Assert.Equal("Successfully mapped!", mapper.msgMesh.text);
			Assert.Equal(KeyCode.JoystickButton5 + i, mapper.gamepadBridge.buttonsKeyCodes[i]);
			Do("wait 2.1");
			Assert.Equal(Color.red, mapper.highlighter.color);
		}
		Assert.Equal(0, mapper.keyToConfigure);
		Do("tap");
		Assert.False(mapper.elements.activeSelf);

		// Once mapped, JoystickButton0 no longer clicks, but the mapped JoystickButton7 does.
		Do("look bike1", "wait 0.3", "key JoystickButton0");
		Assert.True(root.game.inGarage);
		Do("key JoystickButton7");
		Assert.False(root.game.inGarage);
	}

	[Fact]
	public void GazeEntersDwellsAndClicksOnlyWhatIsGazedAndNear()
	{
		Root root = RideTests.InGarage(true);
		garageBike showroom = root.game.Garage.GetComponent<garageBike>();
		gazeInteract bike = GameObject.Find("bike1").GetComponent<gazeInteract>();
		// A 0.5 s gaze hides the crosshair, plays the showroom sound and sets the loading sprite
		// to an "hb (" frame.
		Do("look bike1", "wait 0.5");
		Assert.True(bike.gazed);
		Assert.Equal(0, showroom.crossHair.color.a);
		Assert.Same(showroom.sound, root.audioHandler.random.clip);
		Assert.StartsWith("hb (", bike.loadingSprite.spriteName);

		// Looking away restores the crosshair and the "tr" sprite, and a tap then starts nothing.
		Do("look Modes", "wait 0.1");
		Assert.False(bike.gazed);
		Assert.Equal(1, showroom.crossHair.color.a);
		Assert.Equal("tr", bike.loadingSprite.spriteName);
		Do("tap");
		Assert.True(root.game.inGarage);

		// A limit of 2 keeps the bike from being gazed. After the reset to 0, a 2.5 s dwell starts
		// the ride with no tap.
		bike.limitDistance = 2;
		Do("look bike1", "wait 0.5");
		Assert.False(bike.gazed);
		bike.limitDistance = 0;
		Do("look Modes", "wait 0.1", "look bike1", "wait 2.5");
		Assert.False(root.game.inGarage);
	}

	[Fact]
	public void TheMenuStoresTheViewChoiceStartsARideAndMovesTheBrightness()
	{
		Root root = RideTests.InGarage(true);
		// Each step lowers the stored brightness by 10. The black sprite's alpha follows as (100 -
		// value) / 100, so 90 gives 0.1.
		GarageTests.Click("reduceBrightness");
		Do("wait 2.5");
		Assert.Equal(90, PlayerPrefs.GetInt("Pref_ScreenBrightness"));
		Assert.InRange(root.game.blackSprite.color.a, 0.09f, 0.11f);
		Do("tap", "wait 2.5");
		Assert.Equal(80, PlayerPrefs.GetInt("Pref_ScreenBrightness"));
		// Three more taps take 80 down to 50. The click and four taps on increase then make five
		// steps back up to 100, and alpha 0.
		for (int i = 0; i < 3; i++) Do("tap");
		GarageTests.Click("increaseBrightness");
		for (int i = 0; i < 4; i++) Do("tap");
		Do("wait 2.5");
		Assert.Equal(100, PlayerPrefs.GetInt("Pref_ScreenBrightness"));
		Assert.Equal(0, root.game.blackSprite.color.a);

		// playNormal stores VR mode 0 and starts the ride on bike 1.
		GarageTests.Click("playNormal");
		Do("wait 0.1");
		Assert.Equal(0, root.game.preferences.VRmode);
		Assert.False(root.game.inGarage);
		Assert.Equal(1, root.game.bikeIDUsed);
	}

	[Fact]
	public void BrightnessStopsAtBothEndsAndPlayVrIsStoredAndRidesWithNoBikeChosen()
	{
		// Brightness stays at 0 when lowered and at 100 when raised.
		Root root = RideTests.InGarage(true, () => PlayerPrefs.SetInt("Pref_ScreenBrightness", 0));
		GarageTests.Click("reduceBrightness");
		Assert.Equal(0, PlayerPrefs.GetInt("Pref_ScreenBrightness"));
		PlayerPrefs.SetInt("Pref_ScreenBrightness", 100);
		GarageTests.Click("increaseBrightness");
		Assert.Equal(100, PlayerPrefs.GetInt("Pref_ScreenBrightness"));
		// With no bike chosen, playVR still shows the bike without errors and stores VR mode 1.
		root.game.bikeIDUsed = 0;
		GarageTests.Click("playVR");
		Do("wait 0.1");
		Assert.True(root.Bike.gameObject.activeSelf && Host.errors.Count == 0);
		Assert.Equal(1, PlayerPrefs.GetInt("Pref_VRmode"));
		Assert.Equal(1, root.game.preferences.VRmode);
	}

	[Fact]
	public void PitchStaysWithinItsLimitsAndALongTouchIsNoTapButTheNextTapIs()
	{
		InPcGarage();
		Transform view = Object.FindObjectOfType<controller>().target;
		// Pitch is clamped: 85 comes back to 75, and 280 (that is, -80) comes back to 305 (that
		// is, -55).
		view.localEulerAngles = new Vector3(85, 0, 0);
		Do("wait 0.05");
		Assert.InRange(view.localEulerAngles.x, 74.9f, 75.1f);
		view.localEulerAngles = new Vector3(280, 0, 0);
		Do("wait 0.05");
		Assert.InRange(view.localEulerAngles.x, 304.9f, 305.1f);

		Root root = RideTests.InGarage(true);
		// A 0.6 s touch does not count as a tap, but the plain tap after it does.
		Do("look bike1", "touch 0 0", "wait 0.6", "untouch", "wait 0.1");
		Assert.True(root.game.inGarage);
		Do("tap");
		Assert.False(root.game.inGarage);
	}
}
