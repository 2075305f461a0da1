using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: does Unity's part. Loads the scene in VR mode, then reads the player's input, one
/// command a line, and after each prints every shown text that changed, as "name: text".
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Seeded, so that a session typed twice plays the same road and traffic.
		UnityEngine.Random.InitState(1);
		Scene.Build();
		Host.Load();
		Dictionary<tk2dTextMesh, string> shown = new Dictionary<tk2dTextMesh, string>();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			Commands.Do(line);
			PrintChangedTexts(shown);
		}
	}

	static void PrintChangedTexts(Dictionary<tk2dTextMesh, string> shown)
	{
		HashSet<tk2dTextMesh> seen = new HashSet<tk2dTextMesh>();
		foreach (tk2dTextMesh mesh in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
		{
			if (mesh.color.a <= 0 || string.IsNullOrEmpty(mesh.text)) continue;
			seen.Add(mesh);
			string before;
			if (!shown.TryGetValue(mesh, out before) || before != mesh.text)
				Console.WriteLine(mesh.name + ": " + mesh.text.Replace("\n", " "));
			shown[mesh] = mesh.text;
		}
		foreach (tk2dTextMesh mesh in new List<tk2dTextMesh>(shown.Keys))
			if (!seen.Contains(mesh)) shown.Remove(mesh);
	}
}

/// <summary>
/// The player's commands: wait S, look NAME, tilt DEG, tap, key NAME.
/// </summary>
public static class Commands
{
	const float Frame = 1f / 60;

	public static void Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		Transform head = UnityEngine.Object.FindObjectOfType<GvrHead>().transform;
		switch (words[0])
		{
			case "wait":
				Host.Run(float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "look":
				GameObject target = GameObject.Find(argument);
				if (target == null) { Console.WriteLine("nothing called " + argument + " is shown"); break; }
				head.rotation = Quaternion.LookRotation(target.transform.position - gazeCaster.castPoint.position, Vector3.up);
				break;
			case "tilt":
				Vector3 angles = head.localEulerAngles;
				head.localEulerAngles = new Vector3(angles.x, angles.y, float.Parse(argument, CultureInfo.InvariantCulture));
				break;
			case "tap":
				Input.SetTouch(true);
				UnityEngine.Object.FindObjectOfType<GvrViewer>().Tap();
				Host.Run(Frame);
				Input.SetTouch(false);
				Host.Run(Frame);
				break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), argument, true);
				Input.SetKey(key, true);
				Host.Run(Frame);
				Input.SetKey(key, false);
				Host.Run(Frame);
				break;
			default:
				Console.WriteLine("commands: wait S, look NAME, tilt DEG, tap, key NAME");
				break;
		}
	}
}
