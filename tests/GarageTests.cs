/*
 * Drives the built scene through the host's commands and checks the garage: mode and environment
 * choices and what they put on the road, medals and stars from the stored level, the speaker
 * toggles and the engine's clip order, the ambient randomiser, the texts per UI language and the
 * time counter. Each test starts from a fresh host, through RideTests or through Host.Reset,
 * Scene.Build and Host.Load, so PlayerPrefs written beforehand are in place when the scene loads.
 * Click is shared with the other test classes.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// Jobs 3, 16, 18, 22 and 23: the garage's choices, medals, audio, strings and clock.
public class GarageTests
{
	/// <summary>
	/// Looks at the named object, plays 0.3 s, then taps. The ride helpers use the same 0.3 s pause
	/// between a look and a tap.
	/// </summary>
	internal static void Click(string name)
	{
		Commands.Do("look " + name);
		Commands.Do("wait 0.3");
		Commands.Do("tap");
	}

	[Fact]
	public void ModesAndEnvironmentChoiceShapeTheNextRide()
	{
		// True marks the first ride as done before the scene loads.
		Root root = RideTests.InGarage(true);
		Click("Gear");
		foreach (string name in new[] { "single", "double", "time", "TimeTrailBuy" })
			Assert.NotNull(GameObject.Find(name));
		Click("double");
		Assert.Equal(GameManager.gameMode.doubleSide, root.game.mode);
		Assert.Equal("Double Track", root.Bike.inGameTextBigger.text);
		Click("Env");
		Click("snow");
		Click("bike1");
		Commands.Do("wait 1");
		RoadManager road = root.game.road;
		RoadPart part = road.parts[0];
		Assert.Equal("snow", road.areaName);
		Assert.True(road.snow.gameObject.activeSelf && part.snowEnv.activeSelf);
		Assert.False(road.desert.gameObject.activeSelf || part.desertEnv.activeSelf);
		// The first lane's first path point is expected to be the fifth child (index 4) of the
		// lanes holder's first child.
		Assert.Same(part.lanesHolder.GetChild(0).GetChild(4), part.lanes[0].pathPoints[0]);

		// With the crossing flag set, the next part set up is expected to carry a crossing whose
		// clone name starts with the chosen area, snow here.
		root.game.railwayCrossing = true;
		road.setUpNextPart();
		Assert.NotNull(GameObject.Find("snow_RailWayObject(Clone)"));
		// Both police flags are needed before randomize places a station, again named after the
		// area.
		root.policeIntatiate.policeStation = root.policeIntatiate.policeActivated = true;
		part.randomize();
		Assert.NotNull(GameObject.Find("snow_PoliceStation(Clone)"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TimeTrialOwnedHidesItsPromptAndTheModesHideOnReturn()
	{
		// The setUp delegate runs after the reset and before the build, so a stored modeTime of 1
		// counts as owned and the buy prompt never appears.
		Root root = RideTests.InGarage(true, () => PlayerPrefs.SetInt("modeTime", 1));
		Click("Gear");
		Assert.Null(GameObject.Find("TimeTrailBuy"));
		Click("bike1");
		Commands.Do("wait 1");
		// No environment was chosen in this test, so the ride is expected in the desert.
		Assert.Equal("desert", root.game.road.areaName);
		Assert.True(root.game.road.desert.gameObject.activeSelf && root.game.road.parts[0].desertEnv.activeSelf);
		root.game.goToGarageFromInGame();
		Commands.Do("wait 0.5");
		// GameObject.Find returns only active objects, so a null here means the mode buttons were
		// hidden on the way back.
		Assert.Null(GameObject.Find("single"));
	}

	[Fact]
	public void EachModeButtonShowsItsOwnName()
	{
		Root root = RideTests.InGarage(true);
		modeSelection modes = root.modeselection;
		// Calls the mode methods directly, with no clicks, and checks only the big in-game text
		// and the mode.
		modes.modeChangeSingle();
		Assert.Equal("Single Track", root.Bike.inGameTextBigger.text);
		modes.modeChangeTime();
		Assert.Equal("Time Trail", root.Bike.inGameTextBigger.text);
		Assert.Equal(GameManager.gameMode.timeTrail, root.game.mode);
	}

	[Fact]
	public void MedalsAndStarsFollowTheStoredLevel()
	{
		Root root = RideTests.InGarage(false);
		AchivementHandler achievements = root.Achivement;
		Assert.False(achievements.bronze.activeSelf || achievements.silver.activeSelf || achievements.gold.activeSelf);
		Click("bike1");
		// The tilt sequence is played while riding: left, right, left, with waits between. It is
		// expected to reach achievement level 1.
		foreach (string step in new[] { "wait 8", "tilt 10", "wait 0.6", "tilt -10", "wait 1.4", "tilt 10", "wait 0.8" })
			Commands.Do(step);
		Assert.Equal(1, PlayerPrefs.GetInt("achievement"));
		// Not signed in: nothing is reported or unlocked, and the medal shows from the next start.
		Assert.True(achievements.bronzeNotification.gameObject.activeSelf);
		Assert.False(PlayerPrefs.HasKey("beginner") || achievements.bronze.activeSelf);

		// A stored level of 2 shows only the silver medal. Stars are indexed from 0, so stars[1]
		// (the second) is filled and stars[2] is empty.
		root = RideTests.InGarage(true, () => PlayerPrefs.SetInt("achievement", 2));
		achievements = root.Achivement;
		Assert.True(achievements.silver.activeSelf && !achievements.bronze.activeSelf);
		Assert.Equal(achievements.filled.spriteId, achievements.stars[1].spriteId);
		Assert.Equal(achievements.empty.spriteId, achievements.stars[2].spriteId);
		// Asking for level 1 while 2 is stored leaves 2 stored: the stored level does not go down.
		achievements.achivement(1);
		Assert.Equal(2, PlayerPrefs.GetInt("achievement"));
	}

	[Fact]
	public void SpeakersMuteMusicOrEffectsAndTheEnginePlaysItsClipsInTurn()
	{
		Root root = RideTests.InGarage(true);
		AudioLibrary audio = root.audioHandler;
		Click("Speaker");
		// The first Speaker click mutes the music, bike, random and singleton sources and lights
		// the red lamp, but leaves SFX playing. The second click undoes this.
		Assert.True(audio.BgSound.mute && audio.bikeAudio.mute && audio.random.mute && audio.bikeAudioOtherSingleTon.mute);
		Assert.True(audio.lightSpeakerRed.activeSelf && !audio.lightSpeakerGreen.activeSelf);
		Assert.False(audio.SFX.mute);
		Click("Speaker");
		Assert.False(audio.BgSound.mute || audio.random.mute || audio.lightSpeakerRed.activeSelf);
		Click("SpeakerSFX");
		Assert.True(audio.SFX.mute && audio.lightSpeakerRedSFX.activeSelf && !audio.BgSound.mute);
		Click("SpeakerSFX");
		Assert.False(audio.SFX.mute || audio.lightSpeakerRedSFX.activeSelf);

		// The engine clips step on with time: clip 0 at the tap, clip 1 after 3 s and clip 8 after
		// 16 s, looping from then on.
		Click("bike1");
		Assert.Same(audio.bike1Clips[0], audio.bikeAudio.clip);
		Commands.Do("wait 3");
		Assert.Same(audio.bike1Clips[1], audio.bikeAudio.clip);
		Commands.Do("wait 13");
		Assert.Same(audio.bike1Clips[8], audio.bikeAudio.clip);
		Assert.True(audio.bikeAudio.loop);
	}

	[Fact]
	public void AmbientRandomiserPlaysByItselfAndHonoursItsLimitAndEnd()
	{
		// Loads without the 7 s garage wait: the randomiser is expected to start by itself within
		// the first second.
		RideTests.Load(true);
		Audio_Randomiser ambient = Object.FindObjectOfType<Audio_Randomiser>();
		Commands.Do("wait 1");
		Assert.True(ambient.play && ambient.player.isPlaying);
		// The clip is cleared so that a non-null clip after 50 s shows that a new one was chosen.
		ambient.player.clip = null;
		Commands.Do("wait 50");
		Assert.NotNull(ambient.player.clip);

		// Stopping its coroutines first keeps the running loop out of this check. begin(1) allows
		// one play, after which play turns false.
		ambient.StopAllCoroutines();
		ambient.begin(1);
		Commands.Do("wait 50");
		Assert.False(ambient.play);
		// begin followed at once by end leaves nothing assigned during the next 50 s.
		ambient.begin();
		ambient.end();
		ambient.player.clip = null;
		Commands.Do("wait 50");
		Assert.Null(ambient.player.clip);
	}

	[Fact]
	public void TextsFollowTheUiLanguage()
	{
		// Each row holds a culture, the expected skills text and the first tutorial line. The
		// fr-FR row expects the English texts.
		foreach (string[] c in new[] { new[] { "de-DE", "Können", "Neige den Kopf, um zu lenken" },
			new[] { "es-ES", "Habilidades", "Inclina la cabeza para girar" }, new[] { "fr-FR", "Skills", "Lean your head to steer the bike" } })
		{
			// The culture must be set before Scene.Build, so each row needs its own reset and
			// scene.
			Host.Reset();
			CultureInfo.CurrentUICulture = new CultureInfo(c[0]);
			Root root = Scene.Build();
			Host.Load();
			Assert.Equal(c[1], root.text.skills.text);
			Assert.Equal(c[2], root.text.tutText[0].text);
		}
		// Puts back en-US for the tests that build their scenes without going through Load.
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
	}

	[Fact]
	public void TimeMachineCountsPausesAndWrapsItsStoredCounter()
	{
		Host.Reset();
		// Stored before the build. One start adds one, so 90 becomes 91 within 0.1 s.
		PlayerPrefs.SetInt("timer_stored", 90);
		Root root = Scene.Build();
		Host.Load();
		TimeMachine clock = root.timeMachine;
		Commands.Do("wait 0.1");
		Assert.Equal(91, PlayerPrefs.GetInt("timer_stored"));
		Commands.Do("wait 1");
		// t counts whole seconds. After 61 s in all, minutesPassed reaches 1.
		Assert.Equal(1, clock.t);
		Commands.Do("wait 60");
		Assert.Equal(1, clock.minutesPassed);
		int seconds = clock.secondsPassed;
		// pause freezes secondsPassed and resume moves it on. stop freezes it again.
		clock.pause();
		Commands.Do("wait 3");
		Assert.Equal(seconds, clock.secondsPassed);
		clock.resume();
		Commands.Do("wait 3");
		Assert.True(clock.secondsPassed > seconds);
		clock.stop();
		seconds = clock.secondsPassed;
		Commands.Do("wait 3");
		Assert.Equal(seconds, clock.secondsPassed);
	}
}
