/*
 * Builds a minimal scene by hand, with a Root carrying a cardboard viewer and an animations
 * library plus a Notifier with its text and two sprites, and checks that a second timed notice
 * queues behind the first.
 */
using UnityEngine;
using Xunit;

public class NotifierTests
{
	// Timed notices: a second notify while one is showing waits, then shows after the first closes.
	[Fact]
	public void SecondNoticeWaitsForTheFirstToClose()
	{
		Host.Reset();
		// Made by hand instead of through Scene.Build.
		Root root = new GameObject("Root").AddComponent<Root>();
		root.cardBoard = new GameObject("Cardboard");
		root.CB = root.cardBoard.AddComponent<GvrViewer>();
		root.animations = new GameObject("Animations").AddComponent<AnimationsLibrary>();
		Notifier notifier = new GameObject("Notifier").AddComponent<Notifier>();
		notifier.textMesh = new GameObject("Text").AddComponent<tk2dTextMesh>();
		notifier.sprite = new GameObject("Sprite").AddComponent<tk2dSprite>();
		notifier.spriteSticky = new GameObject("StickySprite").AddComponent<tk2dSprite>();
		Host.Load();

		// Both notices last 1 s. After 1 s the first is still shown with one notice queued, and
		// after 2 s the second shows, the queue is empty and notifying stays true.
		notifier.notify("first", 1);
		notifier.notify("second", 1);
		Host.Run(1f);
		Assert.Equal("first", notifier.textMesh.text);
		Assert.Single(notifier.queuedNotifs);

		Host.Run(1f);
		Assert.Equal("second", notifier.textMesh.text);
		Assert.Empty(notifier.queuedNotifs);
		Assert.True(notifier.notifying);
		Assert.Empty(Host.errors);
	}
}
