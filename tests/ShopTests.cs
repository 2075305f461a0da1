/*
 * Drives the lives timer, the rewarded ad, bike and mode purchases and the notifier through the
 * running game, one booted Root per test. Stored lives are seeded through PlayerPrefs before boot
 * by the Lives action. Purchases only go through after OpenIAB.payForTest marks a SKU as paid.
 * Each test then advances time with Commands "wait" and "tap" steps and reads fields, PlayerPrefs
 * and shown text.
 */
using System;
using System.Collections.Generic;
using OnePF;
using UnityEngine;
using Xunit;
using static RideTests;

// Jobs 13, 14, 15 and 17: lives, the rewarded ad, purchases and notices.
public class ShopTests
{
	const string Blue = "bike_ride_blue_bike", TimeTrail = "bike_ride_time_trail";

	// Stored lives, stamped that many seconds and days ago.
	static Action Lives(int count, int secondsAgo, int daysAgo = 0)
	{
		// The date key holds only the day of the month, so a negative daysAgo gives a day number
		// above today's. The timer key holds seconds since midnight.
		return () => {
			PlayerPrefs.SetInt("activeLives", count);
			PlayerPrefs.SetInt("activeLivesDate", DateTime.Today.Day - daysAgo);
			PlayerPrefs.SetInt("activeLivesTimer", (int)DateTime.Now.TimeOfDay.TotalSeconds - secondsAgo);
		};
	}

	[Fact]
	public void TheGarageCountdownGivesALifeBackAndEachRideCostsOne()
	{
		// Stamped 3590 seconds ago, so the 12-second wait below carries it to 3602 seconds, just
		// past a full hour.
		Root root = RideTests.InGarage(true, Lives(2, 3590));
		GameObject[] icons = root.modeselection.lives;
		Assert.Equal(2, root.game.activeLives);
		Assert.False(icons[2].activeSelf);
		// One life comes back and lights the third icon, and the ride started by the click then
		// costs it again.
		Commands.Do("wait 12");
		Assert.Equal(3, root.game.activeLives);
		Assert.True(icons[2].activeSelf);
		GarageTests.Click("bike1");
		Assert.Equal(2, PlayerPrefs.GetInt("activeLives"));
		Assert.False(icons[2].activeSelf);
	}

	[Fact]
	public void StoredLivesRefillByDayAndHour()
	{
		// stored lives, seconds ago, days ago (-1: a later day, stamped last month), lives at boot
		foreach (int[] row in new[] { new[] { 0, 100, -1, 3 }, new[] { 1, 7300, 0, 3 }, new[] { 1, 3700, 0, 2 },
			new[] { 0, 3700, 0, 1 }, new[] { 2, 3700, 0, 3 }, new[] { 2, 100, 0, 2 } })
		{
			// Worked rows: 7300 seconds is two whole hours, so 1 life becomes 3. 3700 seconds is
			// one hour, so 1 becomes 2 and 0 becomes 1. 100 seconds is under an hour, so 2 stays
			// 2. The stored value must match what the game holds.
			Root root = RideTests.Load(true, Lives(row[0], row[1], row[2]));
			Commands.Do("wait 0.1");
			Assert.Equal(row[3], root.game.activeLives);
			Assert.Equal(row[3], PlayerPrefs.GetInt("activeLives"));
		}
	}

	[Fact]
	public void WithNoLivesTheAdRefillsThemOnlyWhenBillable()
	{
		Root root = RideTests.InGarage(true, Lives(0, 100));
		tk2dTextMesh text = root.Bike.inGameTextBigger;
		// Riding with no lives opens the ad window instead of starting a ride.
		GarageTests.Click("bike1");
		Assert.True(root.ads.adsWindow.activeSelf);
		GarageTests.Click("WatchAd");
		Assert.False(root.ads.adsWindow.activeSelf);
		Assert.Equal("Loading...", text.text);
		// While ads are not billable the request fails after its load and no lives are given.
		Commands.Do("wait 1.5");
		Assert.Equal("Not Avaliable! Try After Some Time", Shown(text));
		Assert.Equal(0, root.game.activeLives);

		GarageTests.Click("bike1");
		// Closing the window without watching also leaves the lives at zero.
		GarageTests.Click("CloseAds");
		Assert.False(root.ads.adsWindow.activeSelf);
		Assert.Equal(0, root.game.activeLives);

		Britenia.BriteniaSDK.Ads.billableForTest = true;
		GarageTests.Click("bike1");
		GarageTests.Click("WatchAd");
		Commands.Do("wait 1.5");
		Assert.Equal(3, root.game.activeLives);
		Assert.All(root.modeselection.lives, life => Assert.True(life.activeSelf));

		// A direct call with the lives already full is expected to show the same failure message.
		root.ads.WatchAd("");
		Commands.Do("wait 1.5");
		Assert.Equal("Not Avaliable! Try After Some Time", Shown(text));
	}

	[Fact]
	public void BuyingABikeUnlocksItOnlyWhenPaidAndAgainRestoresIt()
	{
		Root root = RideTests.InGarage(true);
		tk2dTextMesh message = root.Prefs.message;
		GarageTests.Click("bike2");
		GarageTests.Click("buyBlueBike");
		// The click alone, with nothing paid, must not unlock the bike.
		Commands.Do("wait 0.2");
		Assert.False(root.Prefs.bike2);

		OpenIAB.payForTest(Blue);
		// The tap after paying completes the purchase; the success message then hides itself
		// within three seconds.
		Commands.Do("tap");
		Commands.Do("wait 0.5");
		Assert.True(root.Prefs.bike2);
		Assert.Equal(1, PlayerPrefs.GetInt("bike2"));
		Assert.Equal("Purchase successful!", Shown(message));
		Commands.Do("wait 3");
		Assert.False(message.gameObject.activeSelf);

		// A second tap on an owned SKU keeps the unlock but shows no new message.
		Commands.Do("tap");
		Commands.Do("wait 0.5");
		Assert.True(root.Prefs.bike2);
		Assert.False(message.gameObject.activeSelf);

		GarageTests.Click("bike2");
		// The unlocked bike now starts a ride, with a top speed of 190.
		Assert.False(root.game.inGarage);
		Assert.Equal(190, root.Bike.topSpeed);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OwnedPurchasesAreRestoredAtBoot()
	{
		// The purchase is made in the pre-boot action, so the unlock at boot comes from restoring
		// what is owned, with no success message.
		Root root = RideTests.InGarage(true, () => {
			OpenIAB.payForTest(Blue);
			OpenIAB.purchaseProduct(Blue, "");
			Host.Run(0.02f);
		});
		Assert.True(root.Prefs.bike2);
		Assert.False(root.Prefs.message.gameObject.activeSelf);
	}

	[Fact]
	public void TimeTrialBuyUnlocksTheModeAndConsumingGivesItBack()
	{
		Root root = RideTests.InGarage(true);
		InAppBridge store = root.inAppBri;
		OpenIAB.payForTest(TimeTrail);
		GarageTests.Click("Gear");
		GarageTests.Click("TimeTrailBuy");
		Commands.Do("wait 0.2");
		Assert.True(root.Prefs.modeTime);
		GarageTests.Click("Gear");
		// Once the mode is bought, its buy button is gone from the scene.
		Assert.Null(GameObject.Find("TimeTrailBuy"));

		// Consumption waits in a queue for the next inventory; an unowned SKU in it is passed over.
		store.consume(Blue);
		store.consume(TimeTrail);
		Commands.Do("wait 0.2");
		Assert.Null(store.inentory_openIAB.GetPurchase(TimeTrail));
		// A SKU the store does not know raises KeyNotFoundException rather than failing quietly.
		Assert.Throws<KeyNotFoundException>(() => store.purchase("no_such_product"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OfflineOrUnsupportedBillingQueuesNoticesAndChangesNothing()
	{
		Root root = RideTests.InGarage(true);
		InAppBridge store = root.inAppBri;
		Notifier notifier = root.notifier;
		OpenIAB.payForTest(Blue);
		// An unreachable host makes the first purchase fail on the connection check. With billing
		// then marked unsupported, the second fails on that instead.
		store.connectionCheckHost = "nowhere.invalid";
		store.purchase(Blue);
		store.billingSupported = false;
		store.purchase(Blue);
		Commands.Do("wait 1");
		// The two notices queue: the connection one shows first and the billing one about 3.5
		// seconds in.
		Assert.Equal("Check your internet connection and try again.", Shown(notifier.textMesh));
		Commands.Do("wait 2.5");
		Assert.Equal("Billing currently not available.", Shown(notifier.textMesh));
		Assert.False(root.Prefs.bike2);

		// Stickies: one at a time, and the dismisser waits while a timed notice is up.
		notifier.stick("first");
		notifier.stick("second");
		Commands.Do("wait 1");
		Assert.Equal("first", Shown(notifier.textMeshSticky));
		Assert.True(notifier.stickyDismisser.activeSelf);
		// This dismiss comes while a timed notice is still up, so "first" stays.
		notifier.dismissSticky();
		Commands.Do("wait 1");
		Assert.Equal("first", Shown(notifier.textMeshSticky));
		Commands.Do("wait 2");
		// Two seconds later the timed notice is gone, so this dismiss works and the queued
		// "second" takes its place.
		notifier.dismissSticky();
		Commands.Do("wait 1");
		Assert.Equal("second", Shown(notifier.textMeshSticky));
		Assert.Empty(notifier.queuedStickies);
	}
}
