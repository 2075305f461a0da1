using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: does Unity's part. Loads the scene in VR mode (started with "pc", in the code's PC
/// mode without the headset; with "britenia", the Britenia example's own scene), then reads the
/// player's input, one command a line, and after each prints every shown text that changed, as
/// "name: text".
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Seeded, so that a session typed twice plays the same road and traffic.
		UnityEngine.Random.InitState(1);
		if (Array.IndexOf(args, "britenia") >= 0) BriteniaScene.Build();
		else Scene.Build(Array.IndexOf(args, "pc") >= 0 ? Root.gameMode.Pc : Root.gameMode.Vr);
		Host.Load();
		Dictionary<Component, string> shown = new Dictionary<Component, string>();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			Commands.Do(line);
			PrintChangedTexts(shown);
		}
	}

	static void PrintChangedTexts(Dictionary<Component, string> shown)
	{
		Dictionary<Component, string> texts = new Dictionary<Component, string>();
		foreach (tk2dTextMesh mesh in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
			if (mesh.color.a > 0 && !string.IsNullOrEmpty(mesh.text)) texts[mesh] = mesh.text;
		foreach (UnityEngine.UI.Text text in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
			if (text.enabled && !string.IsNullOrEmpty(text.text)) texts[text] = text.text;
		foreach (KeyValuePair<Component, string> text in texts)
		{
			string before;
			if (!shown.TryGetValue(text.Key, out before) || before != text.Value)
				Console.WriteLine(text.Key.name + ": " + text.Value.Replace("\n", " "));
		}
		shown.Clear();
		foreach (KeyValuePair<Component, string> text in texts) shown[text.Key] = text.Value;
	}
}

/// <summary>
/// The player's commands: wait S, look NAME, tilt DEG, tap, key NAME, hold NAME, release NAME,
/// mouse X Y, touch X Y, untouch, pad [NAME], axis NAME VALUE.
/// </summary>
public static class Commands
{
	const float Frame = 1f / 60;

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// The tracked head; without the headset, the view's own target.
	static Transform View()
	{
		GvrHead head = UnityEngine.Object.FindObjectOfType<GvrHead>();
		return head != null ? head.transform : UnityEngine.Object.FindObjectOfType<controller>().target;
	}

	public static void Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		string[] values = argument.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "wait":
				Host.Run(Number(argument));
				break;
			case "look":
				GameObject target = GameObject.Find(argument);
				if (target == null) { Console.WriteLine("nothing called " + argument + " is shown"); break; }
				// From the game's gaze caster, or (in the Britenia example) from the head itself.
				gazeCaster caster = UnityEngine.Object.FindObjectOfType<gazeCaster>();
				Transform view = View();
				Vector3 eye = caster != null ? caster.transform.position : view.position;
				view.rotation = Quaternion.LookRotation(target.transform.position - eye, Vector3.up);
				break;
			case "tilt":
				Transform tilted = View();
				Vector3 angles = tilted.localEulerAngles;
				tilted.localEulerAngles = new Vector3(angles.x, angles.y, Number(argument));
				break;
			case "tap":
				Input.SetTouch(true);
				GvrViewer viewer = UnityEngine.Object.FindObjectOfType<GvrViewer>();
				if (viewer != null) viewer.Tap();
				Host.Run(Frame);
				Input.SetTouch(false);
				Host.Run(Frame);
				break;
			case "key":
			case "hold":
			case "release":
				KeyCode key;
				if (!Enum.TryParse(argument, true, out key)) { Console.WriteLine("no key called " + argument); break; }
				Input.SetKey(key, words[0] != "release");
				if (words[0] != "key") break;
				Host.Run(Frame);
				Input.SetKey(key, false);
				Host.Run(Frame);
				break;
			case "mouse":
				Input.SetMousePosition(new Vector3(Number(values[0]), Number(values[1]), 0));
				break;
			case "touch":
				Input.SetTouch(true, new Vector2(Number(values[0]), Number(values[1])));
				break;
			case "untouch":
				Input.SetTouch(false);
				break;
			case "pad":
				Input.SetJoysticks(values);
				break;
			case "axis":
				Input.SetAxis(values[0], Number(values[1]));
				break;
			default:
				Console.WriteLine("commands: wait S, look NAME, tilt DEG, tap, key NAME, hold NAME, release NAME, mouse X Y, touch X Y, untouch, pad [NAME], axis NAME VALUE");
				break;
		}
	}
}
