/*
 * Checks the main menu and the world menus through taps: which worlds and levels are locked,
 * completed or medalled, how a scene change fades and blocks input, and how the buttons move
 * between worlds. Locked reads the image on a world button's levelNumber child, which is
 * textLocked while that world is locked.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	static bool Locked(string button) {
		return GameObject.Find(button).transform.Find("levelNumber").renderer.material.mainTexture.name == "textLocked";
	}

	[Fact]
	public void StartLoadsTheMainMenuBehindAFadeWithWorldZeroOpen() {
		// Two frames in, the main menu is loaded but still behind the fade object, which is gone
		// by frame 52.
		Do("wait 2");
		Assert.Equal("mainMenu", Level());
		Assert.True(GameObject.Find("fade").renderer.enabled);

		Do("wait 50");
		Assert.Null(GameObject.Find("fade"));
		Assert.False(Locked("world0"));
		for (int i = 1; i < 8; i++) {
			Assert.True(Locked("world" + i));
		}
	}

	[Fact]
	public void SceneChangeFadesReplacesTheSceneAndBlocksTaps() {
		// Tap -35 10 starts the change to world0. The tap at -15 -20 twenty frames later comes
		// during the fade and must change nothing, so world0 still counts no completed levels.
		Do("wait 50;tap -35 10;wait 20;tap -15 -20");
		Assert.Equal("mainMenu", Level());
		Assert.True(GameObject.Find("fade").renderer.enabled);

		Do("wait 30");
		Assert.Equal("world0", Level());
		Assert.Null(GameObject.Find("mainMenu"));
		Assert.Equal(0, PersistentData.GetLevelCompleted(0));
		Do("wait 50");
		Assert.Null(GameObject.Find("fade"));
	}

	[Fact]
	public void PausedGameIsUnpausedBeforeTheSceneChanges() {
		Play(0, 0);
		// Tap 35 28 pauses with a time scale of 0. Tap 25 20 leaves for the world menu, and the
		// scale is back to 1.
		Do("tap 35 28");
		Assert.Equal(0, Time.timeScale);

		Do("tap 25 20;wait 100");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("world0", Level());
	}

	[Fact]
	public void MainMenuOpensOnlyUnlockedWorlds() {
		// Tap -25 10 targets world1, which is locked, so the main menu stays.
		Do("wait 50;tap -25 10;wait 100");
		Assert.Equal("mainMenu", Level());

		Do("tap -35 10");
		// The tap plays the animation of the world button's first child and stores world0 as the
		// last selected world before the scene changes.
		Assert.True(GameObject.Find("world0").transform.GetChild(0).animation.isPlaying);
		Assert.Equal("world0", PersistentData.GetLastSelectedWorld());
		Do("wait 100");
		Assert.Equal("world0", Level());
	}

	[Fact]
	public void NewlyUnlockedWorldAnimatesOnceAndWorldSevenShowsItsText() {
		// One frame, so the game exists before all eight of world0's levels are marked completed.
		// The 50 frames after let the menu show world1 unlocked and animating.
		Do("wait 1");
		for (int j = 0; j < 8; j++) {
			PersistentData.SetLevelCompleted("level0_" + j, 5f);
		}
		Do("wait 50");
		Assert.False(Locked("world1"));
		Assert.True(GameObject.Find("world1").animation.isPlaying);
		Assert.False(GameObject.Find("world7Text").renderer.enabled);

		// Storing 7 under this key makes world7Text show on the next main menu, and world1's
		// animation does not play a second time.
		PersistentData.SetInt("levelProgress100", 7);
		Do("tap -35 10;wait 100;tap 0 -20;wait 100");
		Assert.Equal("mainMenu", Level());
		Assert.False(GameObject.Find("world1").animation.isPlaying);
		Assert.True(GameObject.Find("world7Text").renderer.enabled);
	}

	[Fact]
	public void WorldMenuShowsLevelStatesAndMovesBetweenWorlds() {
		// With the first level completed and given a time medal, its button shows the completed
		// image and only the speed medal. level0_1 is playable and level0_2 locked, and no
		// nextWorld button appears while world1 is locked.
		PersistentData.SetLevelCompleted("level0_0", 5f);
		PersistentData.SetHasTimeMedal("level0_0");
		Do("wait 50;tap -35 10;wait 100");
		Assert.Equal("levelCompleted", Texture("level0_0"));
		Assert.True(GameObject.Find("level0_0").transform.Find("medal1_speed").renderer.enabled);
		Assert.False(GameObject.Find("level0_0").transform.Find("medal2_jumps").renderer.enabled);
		Assert.Equal("levelUnlocked", Texture("level0_1"));
		Assert.Equal("levelLocked", Texture("level0_2"));
		Assert.Null(GameObject.Find("nextWorld"));

		// Level buttons sit at -32 + 8 × level, so tap -16 0 is the locked level0_2 and nothing
		// loads, while tap -24 0 is level0_1.
		Do("tap -16 0;wait 100");
		Assert.Equal("world0", Level());
		Do("tap -24 0;wait 100");
		Assert.Equal("level0_1", Level());
	}

	[Fact]
	public void WorldMenuButtonsGoToTheNextAndPreviousWorldAndBack() {
		// Storing 1 under this key lets tap 30 -20 in world0's menu open world1, which is also
		// stored as the last selected world. Tap -30 -20 goes back, and tap 0 -20 returns to the
		// main menu.
		PersistentData.SetInt("levelProgress100", 1);
		Do("wait 50;tap -35 10;wait 100;tap 30 -20;wait 100");
		Assert.Equal("world1", Level());
		Assert.Equal("world1", PersistentData.GetLastSelectedWorld());

		Do("tap -30 -20;wait 100");
		Assert.Equal("world0", Level());
		Do("tap 0 -20;wait 100");
		Assert.Equal("mainMenu", Level());
	}
}
