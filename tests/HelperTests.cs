/*
 * Checks the helpers placed in the garage scene and the Britenia ad example. During play these are
 * the FPS text, the removed editor marker, the fly, roach and poster, the dice, the event
 * triggers, the shadow and compass that follow the ride, and a vehicle stopping behind another.
 * The Britenia tests rebuild their own scene each time, look at blocks and time gaze dwell,
 * loading text and payment. The last test runs the animations library's fades and moves to their
 * end.
 */
using System.Linq;
using Britenia.BriteniaExample;
using UnityEngine;
using Xunit;
using static RideTests;

// Jobs 24 and 26: the scene helpers and the Britenia ad example.
public class HelperTests
{
	[Fact]
	public void PlacedHelpersDoTheirWorkDuringPlay()
	{
		Root root = RideTests.InGarage(true);
		Assert.StartsWith(" FPS ", GameObject.Find("Fps").GetComponent<tk2dTextMesh>().text);
		Assert.Null(GameObject.Find("EditorMarker"));
		Assert.NotNull(GameObject.Find("Lamp"));
		// The fly is expected to stay within 0.87 of its point.
		Assert.True(Vector3.Distance(GameObject.Find("Fly").transform.position, new Vector3(2, 2.5f, 4)) <= 0.87f);
		Assert.NotEqual(Vector3.zero, GameObject.Find("RoachSprite").transform.localPosition);
		Assert.Equal("roach", GameObject.Find("RoachSprite").GetComponent<tk2dSpriteAnimator>().playing);
		Transform poster = GameObject.Find("Poster").transform;
		// The poster's forward axis must point at the gaze cast point, within 0.05 as unit
		// vectors.
		Assert.True(Vector3.Distance(poster.forward, (gazeCaster.castPoint.position - poster.position).normalized) < 0.05f);
		Assert.NotNull(GameObject.Find("BlinkA"));
		Assert.NotNull(GameObject.Find("BlinkB"));

		GarageTests.Click("Dice");
		// The dice text is parsed as a whole number and must lie in 0 to 99.
		int roll = int.Parse(GameObject.Find("DiceText").GetComponent<tk2dTextMesh>().text);
		Assert.InRange(roll, 0, 99);
		EventHelper events = Object.FindObjectOfType<EventHelper>();
		Assert.All(events.triggers, t => Assert.False(t.gameObject.activeSelf));
		// Of the three triggers, only indices 0 and 2 become active.
		events.triggersNeeded(new[] { 0, 2 });
		Assert.Equal(new[] { true, false, true }, events.triggers.Select(t => t.gameObject.activeSelf));

		GarageTests.Click("bike1");
		Do("wait 8");
		Transform bike = root.Bike.transform;
		// After 8 s of riding the bike is past z 100. The shadow stays within 25 of it, and the
		// compass stays within 2 of the gaze cast point.
		Assert.True(bike.position.z > 100);
		Assert.InRange(Vector3.Distance(GameObject.Find("BikeShadow").transform.position, bike.position), 0, 25);
		Assert.InRange(Vector3.Distance(gazeCaster.castPoint.position, GameObject.Find("Compass").transform.position), 0, 2);

		// A vehicle meeting another ahead in its lane stops behind it.
		Transform point = root.game.road.lanes[2].pathPoints[2];
		// The second vehicle is spawned 7 units ahead in the same lane. Two positions sampled 0.5
		// s apart being equal means the first one has stopped.
		PoolObject behind = root.vehiclePool.spawn("v2", point.position, root.game.road.vehicleHolder, false);
		behind.vehicle.start(2, point);
		root.vehiclePool.spawn("v3", point.position + point.forward * 7, root.game.road.vehicleHolder, false);
		Do("wait 0.5");
		Vector3 stopped = behind.transform.position;
		Do("wait 0.5");
		Assert.Equal(stopped, behind.transform.position);
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// A fresh host with only the Britenia scene, played 0.5 s so the scene settles before any
	/// look.
	/// </summary>
	static BriteniaExample LoadBritenia()
	{
		Host.Reset();
		BriteniaExample example = BriteniaScene.Build();
		Host.Load();
		Do("wait 0.5");
		return example;
	}

	[Fact]
	public void BriteniaBlocksLoadAndStartAnAdAndPayOnlyWhenBillable()
	{
		BriteniaExample example = LoadBritenia();
		// Gazing at TimerBlock for 2.1 s makes the loading text show.
		Do("look TimerBlock", "wait 2.1");
		Assert.True(example.LoadingText.enabled);
		// Four samples taken 0.2 s apart must all differ while still starting with "Loading ".
		string[] dots = Enumerable.Range(0, 4).Select(i => { Do("wait 0.2"); return example.LoadingText.text; }).ToArray();
		Assert.Equal(4, dots.Distinct().Count());
		Assert.All(dots, text => Assert.StartsWith("Loading ", text));
		Do("wait 1");
		Assert.Equal("Event Not Paid", example.BillingText.text);
		Assert.False(example.LoadingText.enabled);
		Assert.Equal(0, example.Coins);

		// With billing switched on, tapping AdBlock reports payment and adds 500 coins.
		Britenia.BriteniaSDK.Ads.billableForTest = true;
		Do("look AdBlock", "wait 0.1", "tap", "wait 1.5");
		Assert.Equal("Event Paid", example.BillingText.text);
		Assert.Equal(500, example.Coins);

		// A block with no placement shows its message and pays nothing, so the coins stay at 500.
		Do("look EmptyBlock", "wait 0.1", "tap", "wait 1.5");
		Assert.Equal("No placement given", example.LoadingText.text);
		Assert.Equal(500, example.Coins);
	}

	[Fact]
	public void TheGazeTimerRestartsWhenGazeReturnsAndOnlyTheGazedBlockSelects()
	{
		BriteniaExample example = LoadBritenia();
		// The dwell timer restarts when gaze returns. After 1.5 s away and 1.5 s back nothing
		// loads, and only 0.6 s more (2.1 s in all) shows the text.
		Do("look TimerBlock", "wait 1.5", "look AdBlock", "wait 1");
		Assert.False(example.LoadingText.enabled);
		Do("look TimerBlock", "wait 1.5");
		Assert.False(example.LoadingText.enabled);
		Do("wait 0.6");
		Assert.True(example.LoadingText.enabled);

		example = LoadBritenia();
		// Tapping the loading text itself selects none of the ad blocks.
		Do("look LoadingText", "wait 0.1", "tap", "wait 0.5");
		Assert.False(example.LoadingText.enabled);
		Assert.All(example.AdChoiceBlocks, block => Assert.False(block.IsCurrentTarget));
	}

	[Fact]
	public void FadesEndAtTheirAlphaAndMovesReachTheirEnd()
	{
		Root root = RideTests.Load(true);
		AnimationsLibrary animations = root.animations;
		tk2dSprite sprite = GameObject.Find("StarEmpty").GetComponent<tk2dSprite>();
		tk2dTextMesh text = root.Bike.inGameText;
		// A true last argument on fadeOut also deactivates the sprite at alpha 0. fadeIn takes the
		// text to alpha 1.
		animations.fadeOut(sprite, 0.5f, true);
		animations.fadeIn(text, 0.5f);
		Transform moved = GameObject.Find("Poster").transform;
		// With true the move ends at the local position given. Without it, the move ends at the
		// world position.
		animations.move(moved, Vector3.zero, new Vector3(0, 0, 3), 0.5f, true);
		Transform world = GameObject.Find("Fps").transform;
		animations.move(world, Vector3.zero, new Vector3(0, 9, 0), 0.5f);
		Do("wait 1.5");
		Assert.Equal(0, sprite.color.a);
		Assert.False(sprite.gameObject.activeSelf);
		Assert.Equal(1, text.color.a);
		Assert.Equal(new Vector3(0, 0, 3), moved.localPosition);
		Assert.Equal(new Vector3(0, 9, 0), world.position);

		sprite.gameObject.SetActive(true);
		// On the reactivated sprite, this fadeIn with true is expected to end at alpha 0 with the
		// object still active.
		animations.fadeIn(sprite, 0.2f, true);
		Do("wait 1");
		Assert.Equal(0, sprite.color.a);
		Assert.True(sprite.gameObject.activeSelf);
	}
}
