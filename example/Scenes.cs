// The scenes' builders: only the objects that the scripts look up, with blank placeholder
// textures, clips and materials. The camera stands at (0, 0, -50), so a screen point is the world
// point (x, y); buttons stand nearer the camera than what is behind them.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each builder makes a root object named after the scene it was registered under and hangs that
/// scene's objects below it.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The builders read their scene name back: BuildWorld parses what follows "world", and
	/// BuildLevel reads the single digit after "level".
	/// </summary>
	public static void Register() {
		Engine.scenes["mainMenu"] = BuildMainMenu;
		Engine.scenes["demoWorld"] = BuildWorld;
		Engine.scenes["helpMenu"] = BuildHelpMenu;
		Engine.scenes["buyGameScene"] = BuildBuyGame;
		// The world number stays below 8, so it is always one digit, as BuildLevel's Substring(5,
		// 1) needs. For example, "level3_4" gives world 3.
		for (int w = 0; w < 8; w++) {
			Engine.scenes["world" + w] = BuildWorld;
			for (int l = 0; l < 9; l++) {
				Engine.scenes["level" + w + "_" + l] = BuildLevel;
			}
		}
		for (int n = 0; n < 16; n++) {
			Engine.scenes["free" + n] = BuildLevel;
		}
	}

	/// <summary>
	/// The position is local to the parent. With no parent it is the world position, which on
	/// screen is the point (x, y).
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The asset is blank apart from its name, so scripts can only tell placeholders apart by name.
	/// </summary>
	static T Named<T>(string name) where T : UnityEngine.Object, new() {
		T asset = new T();
		asset.name = name;
		return asset;
	}

	static Material Mat(string texture) {
		Material material = new Material();
		material.mainTexture = Named<Texture>(texture);
		return material;
	}

	/// <summary>
	/// The material's texture takes the object's name. Passing false keeps the renderer off until a
	/// script turns it on.
	/// </summary>
	static GameObject Shown(string name, GameObject parent, float x, float y, float z, bool visible) {
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>().material = Mat(name);
		go.renderer.enabled = visible;
		return go;
	}

	static GameObject Text(string name, GameObject parent, float x, float y, float z, bool visible) {
		GameObject go = Shown(name, parent, x, y, z, visible);
		go.AddComponent<TextMesh>();
		return go;
	}

	/// <summary>
	/// The click box is 4 by 4 and 1 deep. Pass a z nearer the camera (more negative) than whatever
	/// lies behind, or that object takes the click.
	/// </summary>
	static GameObject Button<T>(string name, GameObject parent, float x, float y, float z) where T : ClickableObject, new() {
		GameObject go = Shown(name, parent, x, y, z, true);
		go.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		go.AddComponent<T>();
		return go;
	}

	/// <summary>
	/// A prefab starts inactive, so GameObject.Find, tag lookups and physics pass it by. Only its
	/// copies are meant to show.
	/// </summary>
	static GameObject Prefab(string name, GameObject parent) {
		GameObject go = Make(name, parent, 0, 0, 0);
		go.active = false;
		return go;
	}

	/// <summary>
	/// The highlight sits half a unit in front of its parent, starts hidden and is found by the tag
	/// "hilite".
	/// </summary>
	static GameObject Hilite(GameObject parent) {
		GameObject hilite = Shown("hilite", parent, 0, 0, -0.5f, false);
		hilite.tag = "hilite";
		hilite.AddComponent<Animation>();
		return hilite;
	}

	/// <summary>
	/// The clips are named with a suffix from 0 up to count - 1. For example, Clips("pickup", 4)
	/// gives pickup0 to pickup3.
	/// </summary>
	static AudioClip[] Clips(string name, int count) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) {
			clips[i] = Named<AudioClip>(name + i);
		}
		return clips;
	}

	/// <summary>
	/// Builds the objects that belong to no scene: the fps text, the root scripts, the fade, the
	/// sound player and the camera.
	/// </summary>
	public static void BuildRoot() {
		GameObject fps = Make("fps", null, 0, 0, 0);
		fps.AddComponent<TextMesh>();

		GameObject root = Make("rootScene", null, 0, 0, 0);
		RootSceneScript rootScript = root.AddComponent<RootSceneScript>();
		rootScript.text3D = fps;
		rootScript.levelSelectMusic = Named<AudioClip>("levelSelectMusic");
		rootScript.worldMusic = Clips("worldMusic", 8);
		TextAsset sheet = new TextAsset();
		// The score sheet is read from next to the executable. File.ReadAllText throws if it is
		// missing.
		sheet.text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scoreSheet.txt"));
		root.AddComponent<ScoreSheetController>().scoreSheet = sheet;
		root.AddComponent<AudioSource>();

		// The fade sits at z -49, one unit in front of the camera and in front of everything else.
		// While the 1000 by 1000 blocker is active, it is the nearest box every click ray meets.
		GameObject fade = Shown("fade", null, 0, 0, -49, true);
		fade.AddComponent<FadeController>();
		Make("fadeBlocker", fade, 0, 0, 0).AddComponent<BoxCollider>().size = new Vector3(1000, 1000, 1);

		GameObject sound = Make("soundManager", null, 0, 0, 0);
		SoundPlayer player = sound.AddComponent<SoundPlayer>();
		player.PickupSounds = Clips("pickup", 4);
		player.PickupSoundLevelComplete = Named<AudioClip>("pickupLevelComplete");
		player.HeroDie = Named<AudioClip>("heroDie");
		player.HeroSpawn = Named<AudioClip>("heroSpawn");
		player.Jump = Named<AudioClip>("jump");
		player.ButtonClick = Named<AudioClip>("buttonClick");
		player.WorldUnlockedOnMainMenu = Named<AudioClip>("worldUnlocked");
		player.NewStarEarned = Clips("newStar", 4);
		player.CongratsPopupSound = Named<AudioClip>("congrats");
		sound.AddComponent<AudioSource>();

		// Camera.main finds this object by the tag "MainCamera". At z -50 it stands behind every
		// object built here.
		GameObject camera = Make("Main Camera", null, 0, 0, -50);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<InputController>();
	}

	static void BuildMainMenu(string name) {
		GameObject root = Make(name, null, 0, 0, 0);
		root.AddComponent<WorldScript>().initialUnlockedLevels = 1;
		GameObject particles = Prefab("particles", root);
		for (int i = 0; i < 8; i++) {
			// The eight world buttons run in one row at y 10, with x from -35 to 35 in steps of
			// 10.
			GameObject world = Button<WorldSelectScript>("world" + i, root, -35 + 10 * i, 10, -10);
			// The first material is the unlocked look and the second is the locked look.
			world.renderer.materials = new Material[] { Mat("world"), Mat("worldLocked") };
			world.AddComponent<Animation>();
			Hilite(world);
			WorldSelectScript script = world.GetComponent<WorldSelectScript>();
			script.levelNumber = Text("levelNumber", world, 0, -3, -1, true);
			// The label counts from 1, so world0 shows "1".
			script.levelNumber.GetComponent<TextMesh>().text = string.Empty + (i + 1);
			script.textLocked = Mat("textLocked");
			script.particlesPrefab = particles;
		}
		Shown("world7Text", root, 35, 5, -10, false);
		Button<ClickableButtonReset>("reset", root, -30, -20, -10);
		Button<ClickableButtonAllLevelsCompleted>("unlockAll", root, -15, -20, -10);
		Button<ClickableLoadScene>("help", root, 0, -20, -10).GetComponent<ClickableLoadScene>().levelToLoad = "helpMenu";
		Button<ClickableLoadScene>("demo", root, 15, -20, -10).GetComponent<ClickableLoadScene>().levelToLoad = "demoWorld";
		Button<ClickableGotoURL>("more", root, 30, -20, -10);
	}

	/// <summary>
	/// worldW: its nine levels; demoWorld: free0 to free15 in two rows.
	/// </summary>
	static void BuildWorld(string name) {
		GameObject root = Make(name, null, 0, 0, 0);
		root.AddComponent<WorldScript>().initialUnlockedLevels = 1;
		bool demo = name == "demoWorld";
		int count = demo ? 16 : 9;
		for (int l = 0; l < count; l++) {
			// Substring(5) strips "world", so world3 gives the levels level3_0 to level3_8.
			string levelName = demo ? "free" + l : "level" + name.Substring(5) + "_" + l;
			// In the demo the levels form two rows of eight: x = -28 + 8 * (l % 8), with y 8 for
			// the first row and -8 for the second. For example, free9 stands at (-20, -8). A world
			// gives one row at y 0, with x from -32 to 32.
			GameObject level = Button<LevelSelectScript>(levelName, root, demo ? -28 + 8 * (l % 8) : -32 + 8 * l, demo ? 8 - 16 * (l / 8) : 0, -10);
			Hilite(level);
			Shown("medal1_speed", level, -1, 2, -0.5f, false);
			Shown("medal2_jumps", level, 0, 2, -0.5f, false);
			Shown("medal3_rotations", level, 1, 2, -0.5f, false);
			LevelSelectScript script = level.GetComponent<LevelSelectScript>();
			script.levelLocked = Named<Texture>("levelLocked");
			script.levelUnlocked = Named<Texture>("levelUnlocked");
			script.levelCompleted = Named<Texture>("levelCompleted");
			script.levelNumber = Text("levelNumber", level, 0, -3, -1, true);
			script.textLocked = Mat("textLocked");
		}
		if (!demo) {
			// prevWorld exists only from world1 on, and nextWorld only up to world6, matching the
			// eight registered worlds.
			int w = int.Parse(name.Substring(5));
			if (w > 0) {
				Button<ClickableButtonPrevWorld>("prevWorld", root, -30, -20, -10);
			}
			if (w < 7) {
				Button<ClickableButtonNextWorld>("nextWorld", root, 30, -20, -10);
			}
		}
		Button<ClickableButtonBackToMainMenu>("back", root, 0, -20, -10);
	}

	static void BuildHelpMenu(string name) {
		GameObject root = Make(name, null, 0, 0, 0);
		GameObject screen = Shown("helpScreen", root, 0, 0, -5, true);
		HelpScreenScript help = screen.AddComponent<HelpScreenScript>();
		help.screens = new Texture[] { Named<Texture>("help0"), Named<Texture>("help1"), Named<Texture>("help2") };
		screen.renderer.material.mainTexture = help.screens[0];
		// The buttons are children of the screen, so their z of -1 is local and comes to -6 in the
		// world.
		help.buttonNextScreen = Button<ClickableButtonNextHelpPage>("next", screen, 20, -15, -1);
		Shown("nextArrow", help.buttonNextScreen, 0, 0, -0.5f, true);
		help.buttonPrevScreen = Button<ClickableButtonPrevHelpPage>("prev", screen, -20, -15, -1);
		Shown("prevArrow", help.buttonPrevScreen, 0, 0, -0.5f, true);
		Button<ClickableButtonBackToMainMenu>("back", root, 0, -20, -10);
	}

	static void BuildBuyGame(string name) {
		GameObject root = Make(name, null, 0, 0, 0);
		root.AddComponent<WorldScript>();
		Text("buyText", root, 0, 10, -10, true).AddComponent<DemoGameBuyTextCustomDevice>();
		Button<ClickableBuyGame>("buy", root, -15, -10, -10);
		Button<ClickableGotoURL>("more", root, 15, -10, -10);
		Button<ClickableButtonBackToMainMenu>("back", root, 0, -20, -10);
	}

	/// <summary>
	/// levelW_L and freeN: a floor at depth -24, two pickups to the right of the middle, spikes
	/// to the left, the in-game menu top right and the level-complete popup above the screen.
	/// </summary>
	static void BuildLevel(string name) {
		GameObject root = Make(name, null, 0, 0, 0);
		// The ambient red is 0.1 times the world digit. Free levels count as world 8, giving 0.8;
		// world 3 gives 0.3.
		float world = name.StartsWith("level") ? int.Parse(name.Substring(5, 1)) : 8;
		root.AddComponent<RenderSettingsScript>().ambientLight = new Color(0.1f * world, 0.2f, 0.3f, 1);

		GameEngine engine = Make("gameEngine", root, 0, 0, 0).AddComponent<GameEngine>();
		Text("level_number", root, -35, 25, -30, true);

		// Children of the menu are placed relative to (25, 20, -30). For example, the restart
		// button ends at (15, 20, -28.511).
		GameObject menu = Make("ingameMenu", root, 25, 20, -30);
		IngameMenuController menuScript = menu.AddComponent<IngameMenuController>();
		menuScript.statsTime = Text("statsTime", menu, -10, -5, 0, true);
		menuScript.statsJumps = Text("statsJumps", menu, 0, -5, 0, true);
		menuScript.statsFlips = Text("statsFlips", menu, 10, -5, 0, true);
		menuScript.medalTime = Shown("medalTime", menu, -10, -8, 0, false);
		menuScript.medalJumps = Shown("medalJumps", menu, 0, -8, 0, false);
		menuScript.medalFlips = Shown("medalFlips", menu, 10, -8, 0, false);
		menuScript.ButtonsInsideMenu = new GameObject[] {
			Button<ClickableButtonRestart>("restart", menu, -10, 0, 1.489f),
			Button<ClickableButtonBackToWorldMenu>("world", menu, 0, 0, 1.489f),
			Button<ClickableButtonNextLevel>("next", menu, 10, 0, 1.489f)
		};
		GameObject pause = Button<ClickableButtonPause>("pause", menu, 10, 8, -1);
		pause.GetComponent<ClickableButtonPause>().icons = new Texture[] { Named<Texture>("pauseIcon"), Named<Texture>("playIcon") };

		BuildPopup(root);

		// The generator, floor, pickups and spikes share depth -24, so their boxes overlap in z
		// and can collide.
		GameObject generator = Make("iceCubeGenerator", root, 0, 0, -24);
		GameObject cube = Prefab("iceCube", root);
		cube.AddComponent<MeshRenderer>().material = Mat("iceCube");
		cube.AddComponent<SphereController>();
		cube.AddComponent<Rigidbody>();
		cube.AddComponent<BoxCollider>();
		cube.AddComponent<Animation>();
		// The scale of 2 turns the cube's unit box collider into a 2 by 2 by 2 box.
		cube.transform.localScale = new Vector3(2, 2, 2);
		generator.AddComponent<IceCubeGenerator>().iceCubePrefab = cube;

		// The floor's top is at y -28 (centre -30, height 4). The pickups and spikes, 2 high and
		// centred at -27, rest exactly on it.
		Make("floor", root, 0, -30, -24).AddComponent<BoxCollider>().size = new Vector3(80, 4, 4);
		// Counting the pickups as they are made keeps totalPickups equal to the number built, here
		// 2.
		int pickups = 0;
		foreach (float x in new float[] { 6, 10 }) {
			GameObject pickup = Shown("pickup", root, x, -27, -24, true);
			BoxCollider box = pickup.AddComponent<BoxCollider>();
			box.size = new Vector3(2, 2, 2);
			// As a trigger, the pickup lets bodies pass through and gets OnTriggerEnter instead of
			// blocking them.
			box.isTrigger = true;
			pickup.AddComponent<PickupScript>();
			pickup.AddComponent<PickupAnimation>().numHorizontalTiles = 7;
			pickups++;
		}
		engine.totalPickups = pickups;
		GameObject spikes = Make("spikes", root, -10, -27, -24);
		spikes.AddComponent<BoxCollider>().size = new Vector3(4, 2, 2);
		spikes.collider.isTrigger = true;
		spikes.AddComponent<DeathCollision>();

		Make("Point light", root, 0, 10, -30).AddComponent<Light>();
		Make("Point light-halo", root, 0, 10, -30).AddComponent<Light>();
		Shown("tutorialText", root, 0, 15, -30, true).AddComponent<TutorialTextController>();
		Shown("warningText", root, 0, 10, -30, true).AddComponent<WarningTextController>();
	}

	static void BuildPopup(GameObject root) {
		// At y 100 the popup starts out of view above the screen.
		GameObject popup = Shown("levelCompletePopup", root, -16.97f, 100, -33, true);
		LevelCompleteScript script = popup.AddComponent<LevelCompleteScript>();
		script.originalBackgroundTexture = Named<Texture>("popupBackground");
		script.secretWorldUnlockedTextureBG = Named<Texture>("secretWorldUnlockedBG");
		script.allLevelsCompletedTextureBG = Named<Texture>("allLevelsCompletedBG");
		script.allStarsAchievedTextureBG = Named<Texture>("allStarsAchievedBG");
		script.completeAllLevelsTextureBG = Named<Texture>("completeAllLevelsBG");
		script.secretWorldUnlockedImage = Named<Texture>("secretWorldUnlockedImage");
		script.allLevelsCompletedImage = Named<Texture>("allLevelsCompletedImage");
		script.allStarsAchievedImage = Named<Texture>("allStarsAchievedImage");
		script.completeAllLevelsImage = Named<Texture>("completeAllLevelsImage");
		script.congratsMessage = Text("congratsMessage", popup, 0, 8, -1, false);
		script.congratsHeader = Text("congratsHeader", popup, 0, 6, -1, false);
		script.congratsFooter = Text("congratsFooter", popup, 0, -6, -1, false);
		script.congratsImage = Shown("congratsImage", popup, 0, 0, -1, false);
		script.textLevelComplete = Text("textLevelComplete", popup, 0, 8, -1, false);
		script.messageTime = Text("messageTime", popup, -8, 4, -1, false);
		script.messageJumps = Text("messageJumps", popup, -8, 2, -1, false);
		script.messageFlips = Text("messageFlips", popup, -8, 0, -1, false);
		script.textTime = Text("textTime", popup, 0, 4, -1, false);
		script.textJumps = Text("textJumps", popup, 0, 2, -1, false);
		script.textFlips = Text("textFlips", popup, 0, 0, -1, false);
		script.medalTime = Shown("medalTime", popup, 8, 4, -1, false);
		script.medalJumps = Shown("medalJumps", popup, 8, 2, -1, false);
		script.medalFlips = Shown("medalFlips", popup, 8, 0, -1, false);
		script.textNewWorldUnlocked = Text("textNewWorldUnlocked", popup, 0, -3, -1, false);
		script.textNewWorldUnlocked.GetComponent<TextMesh>().text = "New world unlocked!";
		script.particlesPrefab = Prefab("particles", root);
		// The nextScreen button hangs under the root rather than the popup, at z -36, in front of
		// the popup's -33. It starts inactive and serves as a prefab.
		GameObject nextScreen = Button<ClickableButtonNextLevelCompleteScreen>("nextScreen", root, -17, -10, -36);
		nextScreen.active = false;
		script.specialButtonToGoToNextScreenPrefab = nextScreen;
		script.ButtonsInsidePopup = new GameObject[] {
			Button<ClickableButtonRestart>("restart", popup, -10, -10, -1),
			Button<ClickableButtonBackToWorldMenu>("world", popup, 0, -10, -1),
			Button<ClickableButtonNextLevel>("next", popup, 10, -10, -1)
		};
		// The popup buttons' own renderers are hidden. Each gets a hidden label child, such as
		// "restartLabel".
		foreach (GameObject button in script.ButtonsInsidePopup) {
			button.renderer.enabled = false;
			Shown(button.name + "Label", button, 0, 0, -0.5f, false);
		}
	}
}
