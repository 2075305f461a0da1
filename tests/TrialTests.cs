/*
 * Rides the bike through the first-ride tutorial, the checkpoint and time-trail timers, nitro,
 * brake and jump. Each test boots or rides a fresh Root from RideTests. It steers with "tilt" and
 * advances time with "wait" steps. It then checks speeds, timers, colours, prompts and
 * PlayerPrefs.
 */
using UnityEngine;
using Xunit;
using static RideTests;

// Jobs 6, 10 and 11: the first-ride tutorial, the checkpoint trials, nitro, brake and jump.
public class TrialTests
{
	// Puts a road trigger just ahead of the rider, as the next road part would bring it.
	static void Ahead(Root root, GameObject trigger)
	{
		// The trigger goes 20 units along the bike's forward direction and one unit up, so the
		// ride runs into it within the next second.
		trigger.transform.position = root.Bike.transform.position + root.Bike.transform.forward * 20 + Vector3.up;
		trigger.SetActive(true);
	}

	[Fact]
	public void TutorialLeftThenBackRightEndsItAndLetsTrafficIn()
	{
		Root root = RideTests.Riding(false);
		tk2dTextMesh[] prompts = root.text.tutText;
		Assert.Equal("Lean your head to steer the bike", Shown(prompts[0]));
		// With no lean, the tutorial holds its first prompt, a fixed speed of 150 and an empty
		// road.
		Do("wait 10");
		Assert.Equal("Lean your head to steer the bike", Shown(prompts[0]));
		Assert.Equal(150, root.Bike.bikeSpeed);
		Assert.Equal(0, root.game.road.countVehicle);

		Do("tilt 10", "wait 0.6");
		Assert.Equal("Great! Now lean right to come back", Shown(prompts[1]));
		// Positive tilt is the first lean. A lean back the other way, then level again, completes
		// the tutorial and sets both FirstTime and achievement to 1.
		Do("tilt -10", "wait 1.4", "tilt 10", "wait 0.8");
		Assert.Equal("Tutorial complete!", Shown(prompts[3]));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
		Assert.Equal(1, PlayerPrefs.GetInt("achievement"));
		Assert.False(root.game.firstTime);
		// Only after the tutorial does traffic appear and the speed rise past 150.
		Do("tilt 0", "wait 20");
		Assert.True(root.game.road.countVehicle > 0);
		Assert.True(root.Bike.bikeSpeed > 150);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TutorialLeaningRightFirstAsksToComeBackLeft()
	{
		Root root = RideTests.Riding(false);
		Do("tilt -10", "wait 0.6");
		// Leaning the other way first picks trail child 2 and its prompt. FirstTime stays unset
		// until the tutorial ends.
		Assert.Equal(2, root.game.intialTrailChild);
		Assert.Equal("Great! Now lean left to come back", Shown(root.text.tutText[2]));
		Assert.False(PlayerPrefs.HasKey("FirstTime"));
	}

	[Fact]
	public void CheckpointTrialCountsDownResetsAndCrashesWhenTimeIsUp()
	{
		Root root = RideTests.Riding();
		RoadManager road = root.game.road;
		Bike bike = root.Bike;
		Ahead(root, road.parts[road.currentPartIndex].checkPointStarter);
		Do("wait 1");
		Assert.True(road.checkPointStartBool);
		Assert.Equal("Checkpoint! Reach the next one in time", Shown(bike.inGameText));
		Do("wait 7");
		// Eight seconds after the starter, the shown time reads 27 point something and is still
		// green.
		Assert.StartsWith("27.", Shown(bike.checkPointTimer));
		Assert.Equal(Color.green, bike.checkPointTimer.color);

		// A second starter while the trial runs is ignored.
		int counter = road.checkPointCounter;
		float left = road.checkPointTimer;
		road.startCheckPoint();
		Assert.Equal(counter, road.checkPointCounter);
		Assert.Equal(left, road.checkPointTimer);
		Ahead(root, road.parts[road.currentPartIndex].checkPoint);
		Do("wait 1");
		// Reaching the checkpoint restarts the timer, which reads between 19 and 20 a second
		// later.
		Assert.InRange(road.checkPointTimer, 19, 20);
		// A rider too slow to reach the next checkpoint before its time runs out.
		bike.bikeSpeed = 20;
		road.checkPointTimer = 7;
		Do("wait 1");
		// From 7 seconds left: at 6 the test expects yellow, at 4 red, and at zero the rider stops
		// with "Time Up!", then returns to the garage six seconds later.
		Assert.Equal(Color.yellow, bike.checkPointTimer.color);
		Do("wait 2");
		Assert.Equal(Color.red, bike.checkPointTimer.color);
		Do("wait 5");
		Assert.False(root.character.isMoving);
		Assert.Equal("Time Up!", Shown(bike.inGameText));
		Do("wait 6");
		Assert.True(root.game.inGarage);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TimeTrailCheckpointsRestartAShrinkingTimer()
	{
		// Setting modeTime before boot unlocks the time mode without buying it.
		Root root = RideTests.InGarage(true, () => PlayerPrefs.SetInt("modeTime", 1));
		RoadManager road = root.game.road;
		GarageTests.Click("Gear");
		GarageTests.Click("time");
		GarageTests.Click("bike1");
		WaitFor(() => road.checkPointTimer != 0, 60);
		// The first time-trail timer starts near 48. A mode-2 checkpoint restarts it lower, at 46
		// to 47.
		Assert.InRange(road.checkPointTimer, 48, 48.5f);
		Assert.NotNull(Shown(root.Bike.checkPointTimer));
		Ahead(root, road.parts[road.currentPartIndex].checkPointMode2);
		Do("wait 1");
		Assert.InRange(road.checkPointTimer, 46, 47);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void NitroBoostsThenSlowsBackInSteps()
	{
		Root root = RideTests.Riding();
		Bike bike = root.Bike;
		RoadManager road = root.game.road;
		// A Nitro pickup 30 units ahead is reached within half a second and sets the speed to 230
		// along with its mood colour, sounds and animation.
		root.vehiclePool.spawn("Nitro", bike.transform.position + bike.transform.forward * 30, road.vehicleHolder, false);
		Do("wait 0.5");
		Assert.Equal(230, bike.bikeSpeed);
		Assert.True(bike.nitroAnim.activeSelf);
		Assert.Equal(road.nitroMood, road.Mood.color);
		Assert.Same(root.audioHandler.bikeNitro, root.audioHandler.bikeAudioOtherSingleTon.clip);
		Assert.Same(bike.bikeSound[6], root.audioHandler.bikeAudio.clip);
		Assert.True(root.game.handAnim.IsPlaying("bike_jump"));

		Do("wait 3.9");
		float before = bike.bikeSpeed;
		Do("wait 0.3");
		// By about 4.4 seconds the speed steps down. Each reading lies between the top speed and
		// the last one, until by 6.4 seconds it is back at the top speed in the normal state.
		Assert.InRange(bike.bikeSpeed, bike.topSpeed + 1, before - 1);
		Do("wait 2");
		Assert.Equal(bike.topSpeed, bike.bikeSpeed);
		Assert.Equal(Bike.bikeStates.normal, bike.bikeState);
		Assert.Equal(road.normalMood, road.Mood.color);
		Assert.False(bike.nitroAnim.activeSelf);
	}

	[Fact]
	public void BrakeDropsTheSpeedAndRecoversOnlyAboveTheStartSpeed()
	{
		Root root = RideTests.Riding();
		Bike bike = root.Bike;
		bike.brakeApply();
		// A brake drops the speed to 80. After two seconds it is back in the normal state at about
		// 100.
		Assert.Equal(80, bike.bikeSpeed);
		Assert.Equal(Bike.bikeStates.brake, bike.bikeState);
		Do("wait 2");
		Assert.Equal(Bike.bikeStates.normal, bike.bikeState);
		Assert.InRange(bike.bikeSpeed, 100, 101);
		bike.brakeApply();
		// Braking again at about 100 leaves the speed where it is.
		Assert.InRange(bike.bikeSpeed, 100, 101);

		// A brake during nitro cancels the nitro's slow-down: the brake's recovery sets the speed.
		bike.bikeSpeed = 160;
		bike.nitroBoost();
		bike.brakeApply();
		// Braking mid-nitro stops the nitro sound at once, and five seconds later the speed is
		// between 100 and 110.
		Assert.False(root.audioHandler.bikeAudioOtherSingleTon.isPlaying);
		Do("wait 5");
		Assert.Equal(Bike.bikeStates.normal, bike.bikeState);
		Assert.InRange(bike.bikeSpeed, 100, 110);
	}

	[Fact]
	public void JumpLeavesTheKinematicBodyUntilALandingAfterTheDelay()
	{
		Root root = RideTests.Riding();
		Bike bike = root.Bike;
		Rigidbody body = bike.GetComponent<Rigidbody>();
		bike.jumpConditionSeting();
		Assert.False(body.isKinematic);
		Assert.True(body.useGravity);
		Do("wait 0.1");
		// A landing 0.1 seconds into the jump is ignored, and the body stays dynamic.
		bike.jumpConditionReSeting();
		Assert.False(body.isKinematic);
		Do("wait 0.1");
		Assert.True(bike.jumpCollider.activeSelf);
		// After 0.2 seconds the jump collider is up, and a landing restores the kinematic body,
		// turns gravity off and hides the collider.
		bike.jumpConditionReSeting();
		Assert.True(body.isKinematic);
		Assert.False(body.useGravity || bike.jumpCollider.activeSelf);
	}
}
