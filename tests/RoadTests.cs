/*
 * Covers the endless road: part placement and scenery stages, what may sit on which parts, traffic
 * density and pickups, close calls and the police star steps, ending with the alarm trial. The
 * helpers list a holder's children, its vehicles and its active count, and empty the traffic back
 * into the pool. SetStars writes the private star field so that starsUpgrade can be driven from
 * any step. Most tests start from RideTests.Riding and then set flags on the game, road or police
 * directly before calling the part methods.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static RideTests;

// Jobs 7, 8 and 9: the endless road, traffic, close calls and the police.
public class RoadTests
{
	static Transform[] Children(Transform holder)
	{
		return Enumerable.Range(0, holder.childCount).Select(holder.GetChild).ToArray();
	}

	static TrafficVehicle[] Vehicles(Transform holder)
	{
		return Children(holder).Select(c => c.GetComponent<TrafficVehicle>()).Where(v => v != null).ToArray();
	}

	static int Active(Transform holder)
	{
		return Children(holder).Count(c => c.gameObject.activeSelf);
	}

	static void SetStars(PoliceEvent police, PoliceEvent.Stars stars)
	{
		// Reflection is needed because the star field is private. The next starsUpgrade moves on
		// from the value set here.
		typeof(PoliceEvent).GetField("stars", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(police, stars);
	}

	static void ClearTraffic(Root root)
	{
		Transform holder = root.game.road.vehicleHolder;
		while (holder.childCount > 0) root.vehiclePool.despawn(holder.GetChild(0));
	}

	[Fact]
	public void EachRandomizerTriggerPlacesTheNextPartAtTheEndAndBringsCrossings()
	{
		Root root = RideTests.Riding();
		RoadManager road = root.game.road;
		for (int i = 0; i < 3; i++)
		{
			// Each checkpoint change places the new last part at the current part's end point,
			// with exactly one desert variation shown.
			int counter = road.checkPointCounter;
			WaitFor(() => road.checkPointCounter != counter, 3);
			RoadPart next = road.parts[road.lastIndexPart];
			Assert.Equal(road.parts[road.currentPartIndex].endPoint.position, next.selfTransform.position);
			Assert.Equal(1, Active(next.desertEnvVariation));
		}
		root.game.railwayCrossing = true;
		WaitFor(() => GameObject.Find("desert_RailWayObject(Clone)") != null, 3);
		railWayTrack rail = Object.FindObjectOfType<railWayTrack>();
		WaitFor(() => rail.backTrigger.activeSelf, 3);
		Assert.True(rail.railBarricates.isPlaying && !rail.railAudio.mute);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OnlyTheStraightPartsCarryStationsAndCrossingsAndTurnsWaitForQuietRoads()
	{
		Root root = RideTests.Riding();
		RoadManager road = root.game.road;
		PoliceEvent police = root.policeIntatiate;
		foreach (RoadPart part in road.parts)
		{
			// Only the three p1 parts count as straight.
			bool straight = part.name == "p1 (0)" || part.name == "p1 (1)" || part.name == "p1 (2)";
			root.game.railwayCrossing = true;
			part.randomize();
			// A straight part takes the crossing into its first near-object holder and clears the
			// flag. Other parts leave the flag set.
			Assert.Equal(straight, part.nearObjectHolders.GetChild(0).childCount == 1 && !root.game.railwayCrossing);
			part.empty();
			police.policeStation = police.policeActivated = true;
			part.randomize();
			Assert.Equal(straight, GameObject.Find("desert_PoliceStation(Clone)") != null);
			part.empty();
			police.policeActivated = false;
		}
		int turns = 0;
		// pathTurned is cleared each time so that turns stay possible. At least one of 40 picks
		// must be index 3 or 4.
		for (int i = 0; i < 40; i++) { road.setUpNextPart(); road.pathTurned = false; if (road.nextPartIndex == 3 || road.nextPartIndex == 4) turns++; }
		Assert.True(turns > 0);
		police.policeActivated = true;
		// With the police active, only parts 0 to 2 are picked, unless the last part index is 5.
		for (int i = 0; i < 40; i++) { road.setUpNextPart(); Assert.True(road.nextPartIndex < 3 || road.lastIndexPart == 5); }
	}

	[Fact]
	public void SceneryVariationsFollowTheDesertStage()
	{
		Root root = RideTests.Riding();
		RoadManager road = root.game.road;
		// Rows follow desertVariation 0 to 2. Columns hold the names allowed for parts 0, 3 and 5,
		// and a space separates choices.
		string[][] shown = {
			new[] { "part1 part2 part5 part9", "part12", "part13" },
			new[] { "part3", "part4", "part13" },
			new[] { "part6 part7", "part8", "part13" } };
		for (int v = 0; v < 3; v++)
		{
			foreach (int p in new[] { 0, 3, 5 })
			{
				road.desertV = (RoadManager.desertVariation)v;
				// A counter of 5 stays within the stage's length.
				road.pathCounter = 5;
				RoadPart part = road.parts[p];
				part.changeVariation();
				Transform on = Children(part.desertEnvVariation).Single(c => c.gameObject.activeSelf);
				Assert.Contains(on.name, shown[v][p == 0 ? 0 : p == 3 ? 1 : 2].Split(' '));
			}
		}
		// Past its length a stage starts over, and the next part steps to a neighbouring stage.
		road.desertV = RoadManager.desertVariation.mountain;
		// A counter of 15 is past the stage's length, and two calls move desertV off mountain.
		road.pathCounter = 15;
		road.parts[0].changeVariation();
		road.parts[0].changeVariation();
		Assert.NotEqual(RoadManager.desertVariation.mountain, road.desertV);
	}

	[Fact]
	public void TrafficFollowsTheModesLanesDrivesAndGoesBackToThePool()
	{
		Root root = RideTests.InGarage(true);
		GarageTests.Click("Gear");
		GarageTests.Click("double");
		GarageTests.Click("bike1");
		Commands.Do("wait 10");
		Transform holder = root.game.road.vehicleHolder;
		TrafficVehicle[] vehicles = Vehicles(holder);
		// In double mode, traffic faces both 180 and 0 degrees and keeps moving.
		Assert.Contains(vehicles, v => Mathf.Abs(v.transform.eulerAngles.y - 180) < 1);
		Assert.Contains(vehicles, v => v.transform.eulerAngles.y < 1 || v.transform.eulerAngles.y > 359);
		TrafficVehicle first = vehicles[0];
		Vector3 from = first.transform.position;
		Commands.Do("wait 0.5");
		Assert.NotEqual(from, first.transform.position);
		Commands.Do("wait 10");
		// After 10 s more, no pooled vehicle is active, but the pool keeps the clones.
		Assert.DoesNotContain(Vehicles(root.vehiclePool.transform), v => v.gameObject.activeSelf);
		Assert.Contains(Children(root.vehiclePool.transform), t => t.name.EndsWith("(Clone)"));

		// Single track: everything runs the rider's way.
		root.game.goToGarageFromInGame();
		Commands.Do("wait 0.5");
		GarageTests.Click("Gear");
		GarageTests.Click("single");
		GarageTests.Click("bike1");
		Commands.Do("wait 10");
		Assert.All(Vehicles(holder), v => Assert.True(v.transform.eulerAngles.y < 1 || v.transform.eulerAngles.y > 359));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void DensityFollowsTheRideAndPickupsComeAmongTheTraffic()
	{
		Root root = RideTests.Riding();
		RoadManager road = root.game.road;
		PoliceEvent police = root.policeIntatiate;
		RoadPart straight = road.parts[0], turn = road.parts[3];
		// Expected densities: straight 5, turn 10, turn with police 20, time trial 3, dual attack
		// 0, and the timeTrail mode alone 4.
		straight.trafficDensitySet();
		Assert.Equal(5, root.game.trafficDensity);
		turn.trafficDensitySet();
		Assert.Equal(10, root.game.trafficDensity);
		police.policeActivated = true;
		turn.trafficDensitySet();
		Assert.Equal(20, root.game.trafficDensity);
		police.timeTrail = true;
		straight.trafficDensitySet();
		Assert.Equal(3, root.game.trafficDensity);
		police.dualAttack = true;
		straight.trafficDensitySet();
		Assert.Equal(0, root.game.trafficDensity);
		police.dualAttack = police.timeTrail = police.policeActivated = false;
		root.game.mode = GameManager.gameMode.timeTrail;
		straight.trafficDensitySet();
		Assert.Equal(4, root.game.trafficDensity);
		root.game.mode = GameManager.gameMode.singleSide;

		// Every nitroDensity-th spawn is a Nitro; in the alarm trial every third is an Alarm.
		ClearTraffic(root);
		// Starting at 15, randomize runs until the counter moves. The first spawn is a Nitro and
		// the rest are vehicles, so a counter of 18 means 2 vehicles.
		road.countVehicle = 15;
		while (road.countVehicle == 15) straight.randomize();
		Assert.Equal("Nitro(Clone)", road.vehicleHolder.GetChild(0).name);
		Assert.Equal(road.countVehicle - 15 - 1, Vehicles(road.vehicleHolder).Length);
		ClearTraffic(root);
		root.game.collectibleItem1 = true;
		road.countVehicle = 0;
		while (road.countVehicle < 6) straight.randomize();
		int alarms = Children(road.vehicleHolder).Count(t => t.name == "Alarm(Clone)");
		// The loop stops once the counter reaches 6 or more. A counter of 7 expects 3 alarms,
		// since (7 + 2) / 3 = 3.
		Assert.Equal((road.countVehicle + 2) / 3, alarms);
	}

	[Fact]
	public void CloseCallsRaiseThePoliceAndTheStationsVanGivesChase()
	{
		Root root = RideTests.Riding();
		PoliceEvent police = root.policeIntatiate;
		Transform bike = root.Bike.transform;
		ClearTraffic(root);
		police.closeCalls = 0;
		// Three v2 vehicles at 40, 60 and 80 units ahead, 2.5 to the right, are passed close.
		TrafficVehicle[] passed = new[] { 40, 60, 80 }.Select(d => root.vehiclePool.spawn("v2",
			bike.position + bike.forward * d + bike.right * 2.5f, root.game.road.vehicleHolder, false).vehicle).ToArray();
		WaitFor(() => GameObject.Find("FOTText") != null, 1);
		Assert.Equal("Close Call!", GameObject.Find("FOTText").GetComponent<tk2dTextMesh>().text);
		Commands.Do("wait 1");
		Assert.Equal(3, police.closeCalls);
		// Each passed vehicle's triggers are off once counted, so each counts a single time.
		Assert.All(passed, v => Assert.All(v.triggers, t => Assert.False(t.activeSelf)));
		Assert.True(police.policeActivated);

		// The station comes up, its van follows and chases side on, the police end within 40 s,
		// and the van is gone 4.5 s later.
		WaitFor(() => GameObject.Find("desert_PoliceStation(Clone)") != null, 3);
		WaitFor(() => police.policeFollwoing, 5);
		PoliceVan van = PoliceVan.instance;
		Assert.Same(police.policeVanInstance, van.gameObject);
		WaitFor(() => van.turnVan.IsPlaying("SideChase"), 3);
		WaitFor(() => !police.policeActivated, 40);
		Commands.Do("wait 4.5");
		Assert.False(van.gameObject.activeSelf);
		Assert.True(root.character.isMoving);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void StarsStepUpToSlipsTheDualAttackTheBarricadeAndTheAlarmTrial()
	{
		Root root = RideTests.Riding();
		PoliceEvent police = root.policeIntatiate;
		// Each upgrade is preceded by clearing policeActivated. From one star the steps go to a
		// chase, then a dual attack with a limit of 4, then barricades, then the alarm trial.
		SetStars(police, PoliceEvent.Stars.one);
		police.starsUpgrade();
		Assert.True(police.policeActivated && police.canGoForward);
		police.policeActivated = false;
		police.starsUpgrade();
		Assert.True(police.dualAttack && !police.canGoForward);
		Assert.Equal(4, police.closeCallsLimit);
		police.makePoliceFollow();
		Assert.True(police.policeVanInstance.activeSelf && police.policeVanInstanceduo.activeSelf);
		Assert.Same(police.policeVanInstance, PoliceVan.instance.gameObject);
		police.policeActivated = false;
		police.starsUpgrade();
		Assert.True(police.barricates && !police.dualAttack);
		WaitFor(() => GameObject.Find("PoliceBarricates(Clone)") != null, 5);

		police.policeActivated = false;
		police.starsUpgrade();
		Assert.True(police.timeTrail && root.game.collectibleItem1 && !police.policeActivated);
		Assert.Equal("Collect 4 alarms in 40 seconds!", root.Bike.inGameText.text);
	}

	[Fact]
	public void TheAlarmTrialEndsWellWithFourAlarmsAndCrashesWithFewer()
	{
		// Four alarms complete the trial and three fail it.
		foreach (int alarms in new[] { 4, 3 })
		{
			Root root = RideTests.Riding();
			Bike bike = root.Bike;
			SetStars(root.policeIntatiate, PoliceEvent.Stars.four);
			// From four stars, one upgrade starts the alarm trial. Traffic is then cleared and its
			// density set to 0, so only the alarms are in the way.
			root.policeIntatiate.starsUpgrade();
			Commands.Do("wait 8");
			ClearTraffic(root);
			root.game.trafficDensity = 0;
			for (int i = 0; i < alarms; i++)
				root.vehiclePool.spawn("Alarm", bike.transform.position + bike.transform.forward * (30 + 20 * i), root.game.road.vehicleHolder, false);
			Commands.Do("wait 2");
			Assert.Equal(alarms, root.game.itemCollected);
			WaitFor(() => !root.policeIntatiate.timeTrail, 40);
			// Either way the top speed ends at 200, while the rider keeps moving only after a
			// completed trial.
			Assert.Equal(200, bike.topSpeed);
			Assert.Equal(alarms == 4, root.character.isMoving);
			Assert.Equal(alarms == 4 ? "Time Trail Completed" : "Time Trail Failed!", bike.inGameText.text);
		}
	}
}
