using Britenia.BriteniaExample;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the Britenia example's sample scene holds: the viewer, the head camera with
/// the example's gaze player, the example with its selection blocks (one with a gaze timer, one
/// with an empty placement) and its loading and billing texts.
/// </summary>
public static class BriteniaScene
{
	public static BriteniaExample Build()
	{
		new GameObject("GvrViewer").AddComponent<GvrViewer>();
		GameObject head = new GameObject("Head");
		head.transform.position = new Vector3(0, 1.6f, 0);
		BriteniaExample example = new GameObject("BriteniaExample").AddComponent<BriteniaExample>();
		example.MainCamera = head.AddComponent<GvrHead>();
		head.AddComponent<ExampleGamePlayer>();
		example.LoadingText = new GameObject("LoadingText").AddComponent<Text>();
		example.BillingText = new GameObject("BillingText").AddComponent<Text>();

		string[] names = { "TimerBlock", "AdBlock", "EmptyBlock" };
		example.AdChoiceBlocks = new SelectionBlock[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject blockObject = new GameObject(names[i]);
			blockObject.transform.position = new Vector3(3 * (i - 1), 1.6f, 5);
			blockObject.AddComponent<BoxCollider>().size = Vector3.one;
			SelectionBlock block = blockObject.AddComponent<SelectionBlock>();
			block.BlockID = i;
			block.Argument = i == 2 ? string.Empty : BriteniaExample.PLACEMENT_ID;
			if (i == 0) block.GazeTimer = blockObject.AddComponent<GazeTimer>();
			example.AdChoiceBlocks[i] = block;
		}
		return example;
	}
}
