// The start: does the host's part. It builds the root scene, registers a builder for every scene,
// then reads commands from standard input, one a line (tap X Y, tilt X Y Z, wait N, back, show).
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program {

	public static void Main(string[] args) {
		RuntimePlatform platform = RuntimePlatform.Android;
		if (args.Length > 0) {
			platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0]);
		}
		Start(platform, Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			Console.Write(Run(line));
		}
	}

	/// <summary>
	/// A new engine on the platform named, the device held level in landscape, the player prefs
	/// kept in the file named, and the root scene built.
	/// </summary>
	public static void Start(RuntimePlatform platform, string prefsFile) {
		Engine.Reset(prefsFile);
		Application.platform = platform;
		Input.acceleration = new Vector3(-1, 0, 0);
		Scenes.Register();
		Scenes.BuildRoot();
	}

	/// <summary>
	/// Runs one command; what it shows is returned.
	/// </summary>
	public static string Run(string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) {
			return string.Empty;
		}
		if (word[0] == "tap") {
			Tap(Number(word[1]), Number(word[2]));
		} else if (word[0] == "tilt") {
			Input.acceleration = new Vector3(Number(word[1]), Number(word[2]), Number(word[3]));
		} else if (word[0] == "wait") {
			for (int i = 0; i < int.Parse(word[1]) && !Application.quit; i++) {
				Engine.Frame();
			}
		} else if (word[0] == "back") {
			Input.heldKey = KeyCode.Escape;
			Engine.Frame();
		} else if (word[0] == "show") {
			return Show();
		} else {
			return "unknown command: " + line + "\n";
		}
		return string.Empty;
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Tap(float x, float y) {
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor
			|| Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseButtonDown = true;
		} else {
			Touch touch = new Touch();
			touch.phase = TouchPhase.Began;
			touch.position = new Vector2(x, y);
			Input.touches = new Touch[] { touch };
		}
		Engine.Frame();
	}

	/// <summary>
	/// The current level's name, then each active object whose renderer is on: its screen point,
	/// texture and text.
	/// </summary>
	static string Show() {
		StringBuilder screen = new StringBuilder();
		screen.Append(GameObject.Find("rootScene").GetComponent<RootSceneScript>().GetLevelName()).Append('\n');
		Vector3 camera = Camera.main.transform.position;
		foreach (GameObject go in Engine.Objects()) {
			if (!go.activeInHierarchy || go.renderer == null || !go.renderer.enabled) {
				continue;
			}
			Vector3 p = go.transform.position - camera;
			screen.Append(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0.##}, {2:0.##})", go.name, p.x, p.y));
			if (go.renderer.material.mainTexture != null) {
				screen.Append(' ').Append(go.renderer.material.mainTexture.name);
			}
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null && text.text != string.Empty) {
				screen.Append(" \"").Append(text.text.Replace("\n", " ")).Append('"');
			}
			screen.Append('\n');
		}
		return screen.ToString();
	}
}
