using System;
using UnityEngine;

/// <summary>
/// Each test starts the example anew on Android, with the player prefs in memory, and drives it
/// with the example's own commands.
/// </summary>
public abstract class GameTest {

	protected GameTest() {
		Program.Start(RuntimePlatform.Android, null);
	}

	/// <summary>
	/// Runs the commands, separated by ';', and returns what the last one shows.
	/// </summary>
	protected static string Do(string commands) {
		string shown = string.Empty;
		foreach (string command in commands.Split(';')) {
			shown = Program.Run(command);
		}
		return shown;
	}

	/// <summary>
	/// Frames until the condition holds, 1000 at the most.
	/// </summary>
	protected static void WaitFor(Func<bool> condition) {
		for (int i = 0; i < 1000 && !condition(); i++) {
			Program.Run("wait 1");
		}
	}

	protected static string Level() {
		return GameObject.Find("rootScene").GetComponent<RootSceneScript>().GetLevelName();
	}

	protected static string Texture(string name) {
		return GameObject.Find(name).renderer.material.mainTexture.name;
	}

	/// <summary>
	/// From the start to the level named, through the main menu and its world's menu.
	/// </summary>
	protected static void Play(int world, int level) {
		Do("wait 50;tap " + (-35 + 10 * world) + " 10;wait 100;tap " + (-32 + 8 * level) + " 0;wait 100");
	}
}
