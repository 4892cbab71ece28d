// Stand-in for the Unity engine (not the engine): time, input, screen, saved preferences, log,
// scene loading and resources. EngineHost sets what the device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime => EngineHost.FixedStep;
	}

	public enum TouchPhase { Began, Moved }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// What the host has set for the coming frame.
	public static class Input {
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static bool mouseButtonDown;
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
	}

	public enum ScreenOrientation { Unknown, LandscapeRight }

	public static class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static ScreenOrientation orientation;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	// Kept in memory.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Application {
		public static string dataPath = ".";

		// The scene asked for last; the host builds it.
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			loadedLevelName = name;
			foreach (GameObject g in EngineHost.scene.Except(EngineHost.kept).ToList()) Object.Destroy(g);
		}
	}

	// Reads Resources/NAME beside the program: a prefab, listed as the names of its components.
	public static class Resources {
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!File.Exists(file)) return null;
			GameObject prefab = new GameObject(path, false);
			foreach (string type in File.ReadAllLines(file).Where(l => l.Trim() != ""))
				prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type.Trim())).First(t => t != null));
			return prefab;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
