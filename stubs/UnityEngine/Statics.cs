// Stand-in for Unity's static services: Input (keys, touches, pointer, gamepads and axes set by
// the host; down and up last one frame), in-memory PlayerPrefs, Random, Debug, Application,
// Screen, RenderSettings, Social (no games service here: it answers false) and the Inspector
// attributes, which do nothing.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Space = 32, A = 97, D = 100, S = 115, W = 119, LeftControl = 306, LeftAlt = 308, Mouse0 = 323,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static Touch[] _touches = new Touch[0];
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static string[] joysticks = new string[0];
		static Vector3 pointer;

		// Set by the host: a key held or let go, a finger on the screen or not, the pointer, the
		// gamepads plugged in and their axes.
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown && held.Add(key)) pressed.Add(key);
			if (!isDown && held.Remove(key)) released.Add(key);
		}

		public static void SetTouch(bool touching, Vector2 position = default(Vector2))
		{
			_touches = touching ? new[] { new Touch { position = position } } : new Touch[0];
		}

		public static void SetMousePosition(Vector3 position) { pointer = position; }
		public static void SetJoysticks(params string[] names) { joysticks = names; }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void BeginFrame()
		{
			down = pressed;
			up = released;
			pressed = new HashSet<KeyCode>();
			released = new HashSet<KeyCode>();
		}

		internal static void Clear()
		{
			held.Clear(); down.Clear(); up.Clear(); pressed.Clear(); released.Clear();
			_touches = new Touch[0];
			axes.Clear();
			joysticks = new string[0];
			pointer = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		/// <summary>
		/// An axis never set gives 0 here; Unity throws an ArgumentException for an axis name not
		/// set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static string[] GetJoystickNames() { return joysticks; }
		public static Vector3 mousePosition { get { return pointer; } }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return _touches; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		/// <summary>
		/// The top value is never returned here, as NextDouble stays below 1; Unity's float Range
		/// can return max itself.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public enum SystemLanguage { English, German, Spanish }

	public static class Application
	{
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "de": return SystemLanguage.German;
					case "es": return SystemLanguage.Spanish;
					default: return SystemLanguage.English;
				}
			}
		}
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback) { callback(false); }
	}

	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute() { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
