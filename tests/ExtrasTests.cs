/*
 * Drives the game through the base class's commands (waits, taps at screen coordinates, tilts and
 * the back key) and checks help pages, demo and store screens, stored progress, sprite animations,
 * timed text and sounds by reading object state after each step. Printed swaps the console writer
 * out while the commands run, so that the lines the game prints can be compared. Sprite builds a
 * bare object with an AnimAnimation set to twelve tiles. Frames then samples the tile it shows
 * frame by frame and keeps only the changes, so that a test can compare whole frame sequences.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ExtrasTests : GameTest {

	static RootSceneScript Root() {
		// The scene root's script; its LoadNewLevel lets a test go straight to a scene without
		// tapping through menus.
		return GameObject.Find("rootScene").GetComponent<RootSceneScript>();
	}

	/// <summary>
	/// What the commands print, such as the addresses opened.
	/// </summary>
	static string Printed(string commands) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			Do(commands);
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	[Fact]
	public void HelpPagesTurnAndEachButtonHidesAtItsEnd() {
		// Tap 0 -20 on the main menu opens the help screen, which starts on its first page with
		// the back button hidden.
		Do("wait 50;tap 0 -20;wait 100");
		Assert.Equal("help0", Texture("helpScreen"));
		Assert.False(GameObject.Find("prev").renderer.enabled);

		Do("tap 20 -15");
		Assert.Equal("help1", Texture("helpScreen"));
		Assert.True(GameObject.Find("prev").renderer.enabled);
		Assert.True(GameObject.Find("prevArrow").renderer.enabled);
		// Each tap at 20 -15 turns one page forward, and on help2 the next button hides.
		Do("tap 20 -15;tap 20 -15");
		Assert.Equal("help2", Texture("helpScreen"));
		Assert.False(GameObject.Find("next").renderer.enabled);

		// From help2, two taps back reach help0; the third changes nothing, and the buttons are as
		// at the start.
		Do("tap -20 -15;tap -20 -15;tap -20 -15");
		Assert.Equal("help0", Texture("helpScreen"));
		Assert.False(GameObject.Find("prev").renderer.enabled);
		Assert.True(GameObject.Find("next").renderer.enabled);
	}

	[Fact]
	public void DemoLevelsLeadOneToTheNextAndTheLastToTheBuyScreen() {
		// Tap 15 -20 opens the demo world's menu; the cube is then placed and tilted down and
		// right, and the popup's next button is tapped once the popup has settled.
		Do("wait 50;tap 15 -20;wait 100;tap -28 8;wait 100;tap 0 0;tilt -1 -0.9 0");
		WaitFor(() => GameObject.Find("levelCompletePopup").transform.position.y < 10);
		// The popup's next button at -6.97 -3.3 lies ten right of and ten below the popup's final
		// centre at -16.97, 6.7.
		Do("wait 30;tap -6.97 -3.3;wait 100");
		Assert.Equal("free1", Level());
		// Tap 35 28 pauses, and tap 25 20 in the pause menu returns to the demo world's menu.
		Do("tilt -1 0 0;tap 35 28;tap 25 20;wait 100");
		Assert.Equal("demoWorld", Level());

		// With 15 stored under this key, tap 28 -8 in the demo world's menu opens free15, and
		// completing it leads to the buy screen instead of another level.
		PersistentData.SetInt("levelProgress1000", 15);
		Do("tap 0 -20;wait 100;tap 15 -20;wait 100;tap 28 -8;wait 100;tap 0 0;tilt -1 -0.9 0");
		Assert.Equal("free15", Level());
		WaitFor(() => GameObject.Find("levelCompletePopup").transform.position.y < 10);
		Do("wait 30;tap -6.97 -3.3;wait 100");
		Assert.Equal("buyGameScene", Level());
		Assert.Contains("Android Market", GameObject.Find("buyText").GetComponent<TextMesh>().text);
		// Tap -15 -10 on the buy screen prints exactly one line naming the Buy page it opens, with
		// the Android platform in its query.
		Assert.Equal("OpenURL http://www.studio.example/neonzone/?page=Buy&platform=android&version=1.0\n", Printed("wait 50;tap -15 -10"));
	}

	[Fact]
	public void BuyScreenSpeaksOfEachPlatformsStore() {
		// Program.Start restarts the game on another platform within the same test, so each half
		// sees only its own platform's text.
		Program.Start(RuntimePlatform.IPhonePlayer, null);
		Do("wait 50");
		Root().LoadNewLevel("buyGameScene", true);
		Do("wait 100");
		Assert.Contains("App Store", GameObject.Find("buyText").GetComponent<TextMesh>().text);
		// On iPhone the tap at 15 -10 asks for the More page with the ios platform.
		Assert.Contains("page=More&platform=ios", Printed("tap 15 -10"));

		Program.Start(RuntimePlatform.WindowsPlayer, null);
		Do("wait 50");
		Root().LoadNewLevel("buyGameScene", true);
		Do("wait 100");
		// On Windows the text names the Android store as on Android, while the printed page
		// carries platform other.
		Assert.Contains("Android Market", GameObject.Find("buyText").GetComponent<TextMesh>().text);
		Assert.Contains("page=Buy&platform=other", Printed("tap -15 -10"));
	}

	[Fact]
	public void BackKeyLeavesAWorldMenuAndQuitsFromTheMainMenu() {
		// Tap -35 10 opens world0's menu. Back returns to the main menu without quitting, and a
		// second back there sets Application.quit.
		Do("wait 50;tap -35 10;wait 100;back;wait 100");
		Assert.Equal("mainMenu", Level());
		Assert.False(Application.quit);
		Do("back");
		Assert.True(Application.quit);
	}

	[Fact]
	public void ProgressIsKeptBetweenRunsUntilReset() {
		// A real temp file is passed to Program.Start, so prefs are written there and read again
		// by the next start; finally deletes it.
		string file = Path.GetTempFileName();
		try {
			Program.Start(RuntimePlatform.Android, file);
			// Tap -15 -20 on the main menu leaves level6_8 and level7_7 completed but not
			// level7_8.
			Do("wait 50;tap -15 -20;wait 100");
			Assert.True(PersistentData.CurrentLevelHasBeenCompleted("level6_8"));
			Assert.True(PersistentData.CurrentLevelHasBeenCompleted("level7_7"));
			Assert.False(PersistentData.CurrentLevelHasBeenCompleted("level7_8"));

			Program.Start(RuntimePlatform.Android, file);
			// After a restart on the same file, tap 25 10 (-35 + 10 × 6) reaches world6, which
			// still shows level6_8 as completed.
			Do("wait 50;tap 25 10;wait 100");
			Assert.Equal("world6", Level());
			Assert.Equal("levelCompleted", Texture("level6_8"));

			// Back to the main menu, then tap -30 -20. After the next restart, tap 25 10 leaves
			// the main menu in place, so world6's progress was cleared.
			Do("tap 0 -20;wait 100;tap -30 -20;wait 100");
			Program.Start(RuntimePlatform.Android, file);
			Do("wait 50;tap 25 10;wait 100");
			Assert.Equal("mainMenu", Level());
		} finally {
			File.Delete(file);
		}
	}

	/// <summary>
	/// Rounds the x offset times twelve to a tile number: 0.25 gives 3, and so does 0.26.
	/// </summary>
	static int Frame(GameObject sprite) {
		return (int)Math.Round(sprite.renderer.material.mainTextureOffset.x * 12);
	}

	/// <summary>
	/// The frames a sprite of twelve tiles in a row shows, one entry a change, over the frames
	/// run.
	/// </summary>
	static List<int> Frames(GameObject sprite, int frames) {
		// The first entry is the tile shown before any wait, so a sequence shows where the
		// previous animation left off.
		List<int> shown = new List<int>();
		shown.Add(Frame(sprite));
		for (int i = 0; i < frames; i++) {
			Do("wait 1");
			if (Frame(sprite) != shown[shown.Count - 1]) {
				shown.Add(Frame(sprite));
			}
		}
		return shown;
	}

	/// <summary>
	/// Both speeds are 10, so the two ranges run at one rate; the single wait lets the new
	/// components get their first frame before the test sets an animation.
	/// </summary>
	static AnimAnimation Sprite(WrapMode mode) {
		GameObject sprite = new GameObject("sprite");
		sprite.AddComponent<MeshRenderer>().material.mainTexture = new Texture();
		AnimAnimation animation = sprite.AddComponent<AnimAnimation>();
		animation.numHorizontalTiles = 12;
		animation.movingSpeed = 10;
		animation.interactedSpeed = 10;
		animation.wrapMode = mode;
		Do("wait 1");
		return animation;
	}

	[Fact]
	public void AnimAnimationLoopsItsRangesAndFallsBackToIdle() {
		AnimAnimation animation = Sprite(WrapMode.Once);
		animation.SetAnimation(AnimAnimation.AnimationType.MOVING);
		// Even under Once the moving range loops: tiles 0 to 5, then 0 and 1 again within 37
		// frames.
		Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 0, 1 }, Frames(animation.gameObject, 37));

		animation.SetAnimation(AnimAnimation.AnimationType.INTERACTED);
		// The sequence starts from tile 1, where MOVING stopped, then loops the interacted range 6
		// to 11.
		Assert.Equal(new List<int> { 1, 6, 7, 8, 9, 10, 11, 6 }, Frames(animation.gameObject, 33));

		// AnimationDone drops it back to IDLE, after which the tile stays put for 20 frames.
		animation.SendMessage("AnimationDone");
		Assert.Equal(AnimAnimation.AnimationType.IDLE, animation.GetAnimation());
		Assert.Single(Frames(animation.gameObject, 20));
	}

	[Fact]
	public void PingPongTurnsAtBothEndsAndDefaultRunsOnPastTheLast() {
		AnimAnimation animation = Sprite(WrapMode.PingPong);
		animation.SetAnimation(AnimAnimation.AnimationType.MOVING);
		// PingPong runs from 0 up to 5 and back down to 0, then turns up again.
		Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 4, 3, 2, 1, 0, 1 }, Frames(animation.gameObject, 57));

		animation = Sprite(WrapMode.Default);
		animation.SetAnimation(AnimAnimation.AnimationType.MOVING);
		// Default does not wrap at 5 and goes on to 6 and 7 within the same 37 frames.
		Assert.Equal(new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 }, Frames(animation.gameObject, 37));
	}

	[Fact]
	public void PickupStepsThroughItsFrames() {
		Play(0, 0);
		GameObject pickup = GameObject.Find("pickup");
		Vector2 offset = pickup.renderer.material.mainTextureOffset;
		Do("wait 4");
		Assert.NotEqual(offset.x, pickup.renderer.material.mainTextureOffset.x);
		// A scale of one seventh in x means the pickup's texture holds seven tiles in a row.
		Assert.Equal(new Vector2(1 / 7f, 1), pickup.renderer.material.mainTextureScale);

		// In IDLE the offset stays the same for 20 frames.
		pickup.GetComponent<PickupAnimation>().SetAnimation(PickupAnimation.AnimationType.IDLE);
		offset = pickup.renderer.material.mainTextureOffset;
		Do("wait 20");
		Assert.Equal(offset, pickup.renderer.material.mainTextureOffset);
	}

	[Fact]
	public void TutorialTextFadesInAfterItsCountdown() {
		// Tap -32 0 in world0's menu opens level0_0, and the text object appears some frames
		// later.
		Do("wait 50;tap -35 10;wait 100;tap -32 0");
		WaitFor(() => GameObject.Find("tutorialText") != null);
		// Still hidden 38 frames after it appears, shown and nearly transparent by 43, fully
		// opaque by 88.
		Do("wait 38");
		Assert.False(GameObject.Find("tutorialText").renderer.enabled);
		Do("wait 5");
		Assert.True(GameObject.Find("tutorialText").renderer.enabled);
		Assert.True(GameObject.Find("tutorialText").renderer.material.color.a < 0.1f);
		Do("wait 45");
		Assert.Equal(1, GameObject.Find("tutorialText").renderer.material.color.a);
	}

	[Fact]
	public void WarningShowsWhileTheDeviceLiesFlatAndStaysTenBeforeFading() {
		Play(0, 0);
		Renderer warning = GameObject.Find("warningText").renderer;
		// tilt 0 0 -1 holds the device flat; the warning is still hidden after 290 frames and
		// shown by 310.
		Do("tilt 0 0 -1;wait 290");
		Assert.False(warning.enabled);
		Do("wait 20");
		Assert.True(warning.enabled);
		// Once the device is upright again the warning stays shown and opaque for at least 100
		// frames, and it is gone 150 frames after that.
		Do("wait 90;tilt -1 0 0;wait 100");
		Assert.True(warning.enabled);
		Assert.Equal(1, warning.material.color.a);
		Do("wait 150");
		Assert.False(warning.enabled);
	}

	[Fact]
	public void PickupSoundsPlayInARandomOrderWithNoRepeatInARound() {
		// One frame, so that the sound manager exists.
		Do("wait 1");
		SoundPlayer player = GameObject.Find("soundManager").GetComponent<SoundPlayer>();
		// Twelve calls fill three rounds of four one-shots, and each round must hold four
		// different clips.
		for (int i = 0; i < 12; i++) {
			player.PlayNewPickupSound();
		}
		List<AudioClip> played = GameObject.Find("soundManager").audio.oneShots;
		for (int round = 0; round < 3; round++) {
			Assert.Equal(4, new HashSet<AudioClip>(played.GetRange(round * 4, 4)).Count);
		}
	}

	[Fact]
	public void RestartPlaysTheLevelsWorldMusic() {
		// Storing 2 under this key lets Play reach world 2, at tap -15 10.
		PersistentData.SetInt("levelProgress100", 2);
		Play(2, 0);
		// Pause with tap 35 28; tap 15 20 in the pause menu then restarts the level.
		Do("tap 35 28;tap 15 20;wait 100");
		Assert.Equal("worldMusic2", GameObject.Find("rootScene").audio.clip.name);
		Assert.True(GameObject.Find("rootScene").audio.isPlaying);
	}

	[Fact]
	public void LevelSetsItsAmbientLight() {
		PersistentData.SetInt("levelProgress100", 3);
		Play(3, 0);
		// Red and blue compared to four decimal places.
		Assert.Equal(0.3f, RenderSettings.ambientLight.r, 4);
		Assert.Equal(0.3f, RenderSettings.ambientLight.b, 4);
	}
}
