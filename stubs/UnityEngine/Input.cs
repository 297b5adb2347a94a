// A plain stand-in for the Unity engine: the device, the application, time, logging and prefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public enum TouchPhase {
		Began,
		Moved,
		Ended
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum KeyCode {
		None,
		Escape
	}

	public enum RuntimePlatform {
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android
	}

	/// <summary>
	/// The device, set by the host; a press is seen by the Updates of one frame only.
	/// </summary>
	public static class Input {
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static bool mouseButtonDown;
		public static KeyCode heldKey;

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseButtonDown;
		}

		public static bool GetKey(KeyCode key) {
			return key == heldKey;
		}

		internal static void Clear() {
			touches = new Touch[0];
			mouseButtonDown = false;
			heldKey = KeyCode.None;
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get {
				GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");
				return cameras.Length == 0 ? null : cameras[0].GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Orthographic, one screen unit a world unit: the ray starts at the camera's position
		/// moved by the point and looks along +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(ScreenToWorldPoint(position), new Vector3(0, 0, 1));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return transform.position + position;
		}
	}

	public static class Application {
		/// <summary>
		/// In this stub the platform is fixed to Android, unlike Unity, which reports the device it
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool quit;

		/// <summary>
		/// Here the address is only printed, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit() {
			quit = true;
		}

		public static void LoadLevelAdditive(string name) {
			Action<string> build;
			if (Engine.scenes.TryGetValue(name, out build)) {
				build(name);
			} else {
				Debug.LogError("Level '" + name + "' is not in the build and can't be loaded");
			}
		}

		public static void LoadLevel(string name) {
			// Every object is destroyed here, unlike Unity, which keeps those marked to survive a
			// load.
			foreach (GameObject go in Engine.objects.ToArray()) {
				Object.Destroy(go);
			}
			LoadLevelAdditive(name);
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Typed values in memory, written to the host's file, if it named one, on every change.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Open(string path) {
			values.Clear();
			file = path;
			if (file == null || !File.Exists(file)) {
				return;
			}
			foreach (string line in File.ReadAllLines(file)) {
				string[] part = line.Split('\t');
				if (part[1] == "int") {
					values[part[0]] = int.Parse(part[2], CultureInfo.InvariantCulture);
				} else if (part[1] == "float") {
					values[part[0]] = float.Parse(part[2], CultureInfo.InvariantCulture);
				} else {
					values[part[0]] = part[2];
				}
			}
		}

		static void Save() {
			if (file == null) {
				return;
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values) {
				string kind = pair.Value is int ? "int" : (pair.Value is float ? "float" : "string");
				lines.Add(pair.Key + "\t" + kind + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(file, lines);
		}

		static void Set(string key, object value) {
			values[key] = value;
			Save();
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key) {
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static float GetFloat(string key) {
			object value;
			return values.TryGetValue(key, out value) && value is float ? (float)value : 0;
		}

		public static string GetString(string key) {
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
		}

		public static void DeleteAll() {
			values.Clear();
			Save();
		}
	}
}
