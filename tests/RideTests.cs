/*
 * Holds the helpers that every test class uses and the core ride tests: boot through the splash,
 * buying versus riding, no lives, countdown and speed-up, steering against a stopper, and a crash.
 * Load gives every test the same start: it resets the host, clears the static gazed button, runs
 * the caller's setUp, seeds Random, fixes the culture, optionally marks the first ride done,
 * builds the scene and loads it. InGarage adds the 7 s that the boot takes to reach the garage,
 * and Riding adds a click on bike1 and 8 s past the countdown.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene is built through example/Scene.cs and driven with the host's own commands.
public class RideTests
{
	// The host's commands, one after another.
	internal static void Do(params string[] commands)
	{
		foreach (string command in commands) Commands.Do(command);
	}

	// Plays in steps of 0.1 s until the condition holds, for at most that many seconds.
	internal static void WaitFor(Func<bool> condition, float seconds)
	{
		// Checks before each 0.1 s step, so a condition that already holds costs no time. A limit
		// of 3 gives about 30 steps, and the final assert fails the test if the condition never
		// held.
		for (float t = 0; t < seconds && !condition(); t += 0.1f) Commands.Do("wait 0.1");
		Assert.True(condition());
	}

	// A text as the player sees it: null while hidden.
	internal static string Shown(tk2dTextMesh text)
	{
		// Hidden means inactive in the hierarchy or at alpha 0.
		return text.gameObject.activeInHierarchy && text.color.a > 0 ? text.text : null;
	}

	internal static Root Load(bool firstRideDone, System.Action setUp = null, Root.gameMode mode = Root.gameMode.Vr)
	{
		Host.Reset();
		// Unity reloads the scripts for each play: the last scene's gazed buttons hear no more taps.
		typeof(controller).GetField("btn_a", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		// Runs after the reset, so PlayerPrefs written here reach the scene build.
		if (setUp != null) setUp();
		// A fixed seed gives the same random sequence on every run, so spawns and choices repeat.
		UnityEngine.Random.InitState(1);
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		// With false, FirstTime is left unset and the scene runs its first ride.
		if (firstRideDone) PlayerPrefs.SetInt("FirstTime", 1);
		Root root = Scene.Build(mode);
		Host.Load();
		return root;
	}

	internal static Root InGarage(bool firstRideDone, System.Action setUp = null)
	{
		Root root = Load(firstRideDone, setUp);
		Commands.Do("wait 7");
		return root;
	}

	internal static Root Riding(bool firstRideDone = true)
	{
		Root root = InGarage(firstRideDone);
		Commands.Do("look bike1");
		Commands.Do("wait 0.3");
		Commands.Do("tap");
		Commands.Do("wait 8");
		return root;
	}

	[Fact]
	public void BootShowsTheSplashThenTheGarage()
	{
		// At 3 s the splash is still up. The stores and lives are already set, with 3 lives.
		Root root = Load(false);
		Commands.Do("wait 3");
		Assert.False(root.game.inGarage);
		Assert.Equal("Buy Now", root.text.buyNow[0].text);
		Assert.True(root.inAppBri.billingSupported);
		Assert.True(root.ads._isSDKReady);
		Assert.Equal(3, PlayerPrefs.GetInt("activeLives"));

		// By 7 s the splash is gone, the garage music plays and the counter shows 6 to 8 s.
		Commands.Do("wait 4");
		AudioLibrary audio = root.audioHandler;
		Assert.True(root.game.inGarage);
		Assert.Null(GameObject.Find("Splash"));
		Assert.Same(audio.backGroundMusicGarage, audio.BgSound.clip);
		Assert.True(audio.BgSound.isPlaying);
		Assert.NotNull(GameObject.Find("bike1"));
		Assert.All(root.modeselection.lives, life => Assert.True(life.activeInHierarchy));
		Assert.Equal("Active Lives", root.modeselection.livestext.text);
		Assert.InRange(root.timeMachine.t, 6, 8);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void GarageOffersUnownedBikesAndRidesAnOwnedOne()
	{
		Root root = InGarage(false);
		garageBike showroom = root.game.Garage.GetComponent<garageBike>();
		// Gazing at an unowned bike still plays the showroom sound and hides the crosshair. The
		// tap then shows the buy prompt instead of riding.
		Commands.Do("look bike2");
		Commands.Do("wait 0.3");
		Assert.Same(showroom.sound, root.audioHandler.random.clip);
		Assert.Equal(0, showroom.crossHair.color.a);

		Commands.Do("tap");
		Commands.Do("wait 1");
		Assert.True(root.game.inGarage);
		Assert.NotNull(GameObject.Find("buyNowCall"));
		Assert.Equal(1, showroom.buyNow.color.a);

		Commands.Do("look bike1");
		Commands.Do("wait 0.3");
		Commands.Do("tap");
		Assert.False(root.game.inGarage);
		Assert.Equal(1, root.game.bikeIDUsed);
		// Starting a ride uses one of the 3 lives.
		Assert.Equal(2, root.game.activeLives);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void WithNoLivesTheAdsWindowOpensInsteadOfARide()
	{
		// Zero lives are stored together with today's day and the current second of the day, and a
		// tap on the bike then opens the ads window.
		Root root = InGarage(false, () => {
			PlayerPrefs.SetInt("activeLives", 0);
			PlayerPrefs.SetInt("activeLivesDate", DateTime.Today.Day);
			PlayerPrefs.SetInt("activeLivesTimer", (int)DateTime.Now.TimeOfDay.TotalSeconds);
		});
		Commands.Do("look bike1");
		Commands.Do("wait 0.3");
		Commands.Do("tap");
		Assert.True(root.ads.adsWindow.activeSelf);
		Assert.True(root.game.inGarage);
	}

	[Fact]
	public void RideCountsDownThenSpeedsUpToTopSpeed()
	{
		Root root = InGarage(true);
		AudioLibrary audio = root.audioHandler;
		Bike bike = root.Bike;
		Commands.Do("look bike1");
		Commands.Do("wait 0.3");
		Commands.Do("tap");
		Assert.Same(audio.bike1Clips[0], audio.bikeAudio.clip);
		Assert.Same(audio.inGame, audio.BgSound.clip);

		// The countdown shows Count3 at 3 s. By 8 s the speed is 150 to 155 and the looping music
		// has taken over.
		Commands.Do("wait 3");
		Assert.NotNull(GameObject.Find("Count3"));
		Commands.Do("wait 5");
		Assert.InRange(bike.bikeSpeed, 150, 155);
		Assert.Same(audio.inGameLoop, audio.BgSound.clip);
		Assert.True(audio.BgSound.loop);
		float start = root.character.transform.position.z;

		// After 36 s more the speed sits at 180, shown in red, and the rider has moved over 2000
		// units.
		Commands.Do("wait 36");
		Assert.Equal(180, bike.bikeSpeed);
		Assert.Equal("180 Km/Hr", bike.speedShow.text);
		Assert.Equal(Color.red, bike.speedShow.color);
		Assert.True(root.character.transform.position.z > start + 2000);
		// Parsed with the invariant culture so that a '.' decimal point reads the same on any
		// machine.
		Assert.True(float.Parse(bike.distance.text.Replace("Km", ""), CultureInfo.InvariantCulture) > 2);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void LeaningSteersUntilARoadsideStopperLocksThatSide()
	{
		// The first ride: no traffic in the way.
		Root root = Riding(false);
		Bike bike = root.Bike;
		// A tilt of 20 turns the yaw into 270 to 359 and starts the left-turn hand animation.
		Commands.Do("tilt 20");
		Commands.Do("wait 0.2");
		Assert.InRange(bike.transform.localEulerAngles.y, 270, 359);
		Assert.True(root.game.handAnim.IsPlaying("bike_left_turn_start"));

		// Waits up to 5 s for a stopper to lock the left side. The speed drops to 30 to 31 and the
		// yaw then rises again.
		for (int i = 0; i < 50 && bike.direction == Bike.ristrictDirection.None; i++) Commands.Do("wait 0.1");
		Assert.Equal(Bike.ristrictDirection.Left, bike.direction);
		Assert.InRange(bike.bikeSpeed, 30, 31);
		float yaw = bike.transform.localEulerAngles.y;
		Commands.Do("wait 0.2");
		Assert.True(bike.transform.localEulerAngles.y > yaw);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TouchingTrafficCrashesBackToTheGarage()
	{
		Root root = Riding();
		Transform bike = root.Bike.transform;
		// A v2 placed 40 units ahead stops the rider within 1 s.
		root.vehiclePool.spawn("v2", bike.position + bike.forward * 40, root.game.road.vehicleHolder, false);
		Commands.Do("wait 1");
		Assert.False(root.character.isMoving);
		Assert.Equal(0, root.Bike.bikeSpeed);
		Assert.Same(root.audioHandler.bikeCrash, root.audioHandler.bikeAudioOtherSingleTon.clip);

		// The crash returns to the garage within 6 s, with 2 lives left: only the one used to
		// start the ride is gone.
		Commands.Do("wait 6");
		Assert.True(root.game.inGarage);
		Assert.Equal(2, root.game.activeLives);
		Assert.Empty(Host.errors);
	}
}
