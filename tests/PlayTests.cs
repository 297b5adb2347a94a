/*
 * Plays levels through the base class's commands and checks the cube's placement and jumps, how
 * tilt turns gravity and counts flips, speed, the in-game menu, pickups, the level-complete popup
 * with its medals and messages, spikes, pause and the menu buttons. Most tests reach a level with
 * Play and finish it with Complete, before reading the popup and the stored results. Complete
 * places the cube in the middle, tilts the device so gravity points down and right, and waits
 * until the popup settles.
 */
using UnityEngine;
using Xunit;

public class PlayTests : GameTest {

	static GameObject Cube() {
		return GameObject.Find("iceCube");
	}

	static GameEngine Engine() {
		return GameObject.Find("gameEngine").GetComponent<GameEngine>();
	}

	static string Text(string name) {
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	/// <summary>
	/// The cube placed in the middle and rolled right over both pickups, until the popup stands
	/// in its final position.
	/// </summary>
	static void Complete() {
		Do("tap 0 0;tilt -1 -0.9 0");
		WaitFor(() => GameObject.Find("levelCompletePopup").transform.position.y < 10);
	}

	[Fact]
	public void FirstTapPlacesTheCubeOnceAndLaterTapsJumpWhenGrounded() {
		Play(0, 0);
		// Tap 0 -27 places no cube. The first tap that does, at 3 5, puts it at x 3, y 5, z -24,
		// and a tap right after gives no jump before it lands.
		Do("tap 0 -27");
		Assert.Null(Cube());

		Do("tap 3 5");
		Assert.Equal(new Vector3(3, 5, -24), Cube().transform.position);
		Do("tap 0 0");
		Assert.Equal(0, Cube().GetComponent<SphereController>().GetJumpCount());

		// After 60 frames it rests on the floor, so the tap jumps and it is rising three frames
		// later. A tap in the air is ignored, and a tap after landing again makes the second jump.
		Do("wait 60;tap 0 0;wait 3");
		Assert.Equal(1, Cube().GetComponent<SphereController>().GetJumpCount());
		Assert.True(Cube().rigidbody.velocity.y > 0);
		Do("tap 0 0");
		Assert.Equal(1, Cube().GetComponent<SphereController>().GetJumpCount());
		Do("wait 60;tap 0 0");
		Assert.Equal(2, Cube().GetComponent<SphereController>().GetJumpCount());
	}

	[Fact]
	public void TiltTurnsGravityInFourOrientations() {
		Play(0, 0);
		Do("tap 0 0;wait 1");
		// A full tilt on one device axis sets a gravity of 108.1 on one world axis: x tilt 1 gives
		// up and -1 down, y tilt 1 gives left and -1 right.
		Do("tilt 1 0 0;wait 1");
		Assert.Equal(new Vector3(0, 108.1f, 0), Physics.gravity);
		Do("tilt 0 1 0;wait 1");
		Assert.Equal(new Vector3(-108.1f, 0, 0), Physics.gravity);
		Do("tilt 0 -1 0;wait 1");
		Assert.Equal(new Vector3(108.1f, 0, 0), Physics.gravity);
		Do("tilt -1 0 0;wait 1");
		Assert.Equal(new Vector3(0, -108.1f, 0), Physics.gravity);
	}

	[Fact]
	public void OnIPhoneTheTiltAxesAreSwapped() {
		Program.Start(RuntimePlatform.IPhonePlayer, null);
		Play(0, 0);
		// On iPhone a y tilt of -1 gives down and an x tilt of 1 gives right, the axes swapped
		// against Android.
		Do("tap 0 0;tilt 0 -1 0;wait 1");
		Assert.Equal(new Vector3(0, -108.1f, 0), Physics.gravity);
		Do("tilt 1 0 0;wait 1");
		Assert.Equal(new Vector3(108.1f, 0, 0), Physics.gravity);
	}

	[Fact]
	public void FlipCountsAfterANewOrientationIsHeldThirtySteps() {
		Play(0, 0);
		// The first hold at 1 lasts only 20 steps, and one step back at -1 restarts the count. The
		// flip is counted on the 30th step of the second hold, and only once however long it is
		// held.
		Do("tap 0 0;wait 5;tilt 1 0 0;wait 20;tilt -1 0 0;wait 1;tilt 1 0 0;wait 29");
		SphereController sphere = Cube().GetComponent<SphereController>();
		Assert.Equal(0, sphere.GetRotationCount());
		Do("wait 1");
		Assert.Equal(1, sphere.GetRotationCount());
		Do("wait 60");
		Assert.Equal(1, sphere.GetRotationCount());
	}

	[Fact]
	public void SideTiltRollsTheCubeAlongTheFloor() {
		Play(0, 0);
		// Tilt -1 -0.3 keeps gravity down with a part toward +x. After 50 frames the cube has
		// rolled past x 1 while its y stays on the floor at -27.
		Do("tap 0 0;wait 60;tilt -1 -0.3 0;wait 50");
		Assert.True(Cube().transform.position.x > 1);
		Assert.Equal(-27f, Cube().transform.position.y, 3);
	}

	[Fact]
	public void SpeedIsDraggedAboveSeventyAndCappedAtOneHundredTwenty() {
		Play(0, 0);
		// Tilt 1 makes gravity point up, so the cube falls upward for 100 frames; its speed ends
		// between 70 and 120 with drag set.
		Do("tap 0 0;wait 60;tilt 1 0 0;wait 100");
		Assert.True(Cube().rigidbody.velocity.y > 70);
		Assert.True(Cube().rigidbody.velocity.y <= 120);
		Assert.True(Cube().rigidbody.drag > 0);
	}

	[Fact]
	public void InGameMenuShowsLiveStatsLevelNumberAndEarnedMedals() {
		PersistentData.SetHasMinJumpsMedal("level0_0");
		Play(0, 0);
		// level0_0 shows the number 1, and only the jumps medal stored before play is lit.
		Assert.Equal("1", Text("level_number"));
		Assert.True(GameObject.Find("ingameMenu").transform.Find("medalJumps").renderer.enabled);
		Assert.False(GameObject.Find("ingameMenu").transform.Find("medalTime").renderer.enabled);

		// The 60 and 50 frames after placing make 110, shown as 2.2 seconds, which fits 0.02 s a
		// frame. The figures after each slash come from the level.
		Do("tap 0 0;wait 60;tap 0 0;wait 50");
		Assert.Equal("2.2 / 20.0", Text("statsTime"));
		Assert.Equal("1 / 2", Text("statsJumps"));
		Assert.Equal("0 / 1", Text("statsFlips"));
	}

	[Fact]
	public void EachPickupIsCollectedOnceAndTheLastCompletesTheLevel() {
		Play(0, 0);
		AudioSource audio = GameObject.Find("soundManager").audio;
		// After 60 frames of tilt one pickup is left and a pickup sound has played. Twenty-five
		// frames more take the last pickup, which completes the level and plays
		// pickupLevelComplete.
		Do("tap 0 0;wait 60;tilt -1 -0.9 0;wait 60");
		// Finding by the Untagged tag serves to list objects named pickup.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "pickup");
		Assert.Contains(audio.oneShots, clip => clip.name.StartsWith("pickup"));
		Assert.False(Engine().LevelCompleted());

		Do("wait 25");
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "pickup");
		Assert.True(Engine().LevelCompleted());
		Assert.Contains(audio.oneShots, clip => clip.name == "pickupLevelComplete");
	}

	[Fact]
	public void LevelCompletePopupShowsStatsThenNewMedalsOneAfterAnother() {
		Play(0, 0);
		Complete();
		GameObject popup = GameObject.Find("levelCompletePopup");
		// The popup's final position; the level's title, its time limit and jumps of 0 out of 2
		// are filled in, and the in-game menu and the cube are gone.
		Assert.Equal(new Vector3(-16.97f, 6.7f, -33f), popup.transform.position);
		Assert.Equal("Level 1 Complete", Text("textLevelComplete"));
		Assert.EndsWith(" / 20.0", Text("textTime"));
		Assert.Equal("0 / 2", Text("textJumps"));
		Assert.Null(GameObject.Find("ingameMenu"));
		Assert.Null(Cube());

		Transform medals = popup.transform;
		// New medals appear one at a time: time between frames 35 and 45, jumps by 85, flips by
		// 125.
		Do("wait 35");
		Assert.False(medals.Find("medalTime").renderer.enabled);
		Do("wait 10");
		Assert.True(medals.Find("medalTime").renderer.enabled);
		Assert.False(medals.Find("medalJumps").renderer.enabled);
		Do("wait 40");
		Assert.True(medals.Find("medalJumps").renderer.enabled);
		Assert.False(medals.Find("medalFlips").renderer.enabled);
		Do("wait 40");
		Assert.True(medals.Find("medalFlips").renderer.enabled);

		// The run is stored: time and rotate medals, a positive best time, and one completed level
		// in world 0.
		Assert.True(PersistentData.GetHasTimeMedal("level0_0"));
		Assert.True(PersistentData.GetHasRotateMedal("level0_0"));
		Assert.True(PersistentData.GetTimeScore("level0_0") > 0);
		Assert.Equal(1, PersistentData.GetLevelCompleted(0));
	}

	[Fact]
	public void MedalsEarnedBeforeShowAtOnceAndMissedTargetsEarnNone() {
		PersistentData.SetHasTimeMedal("level0_0");
		Play(0, 0);
		// Four jumps exceed the limit of 2, so the jumps medal stays off and is not stored. The
		// time medal stored before shows at once, and the flips medal is still earned.
		Do("tap 0 0;wait 60;tap 0 0;wait 60;tap 0 0;wait 60;tap 0 0;wait 60");
		Complete();
		Transform medals = GameObject.Find("levelCompletePopup").transform;
		Assert.True(medals.Find("medalTime").renderer.enabled);
		Do("wait 200");
		Assert.False(medals.Find("medalJumps").renderer.enabled);
		Assert.False(PersistentData.GetHasJumpsMedal("level0_0"));
		Assert.True(medals.Find("medalFlips").renderer.enabled);
	}

	[Fact]
	public void EighthCompletionInAWorldShowsTheNewWorldMessage() {
		// Levels 1 to 7 are completed beforehand, so finishing level0_0 is world 0's eighth
		// completion and unlocks world 1; the message shows 200 frames later.
		for (int j = 1; j < 8; j++) {
			PersistentData.SetLevelCompleted("level0_" + j, 5f);
		}
		Play(0, 0);
		Complete();
		Assert.True(PersistentData.IsWorldUnlocked(1));
		Do("wait 200");
		Assert.True(GameObject.Find("textNewWorldUnlocked").renderer.enabled);
		Assert.Equal("New world unlocked!", Text("textNewWorldUnlocked"));
	}

	[Fact]
	public void CongratulationScreenComesFirstAndItsButtonBringsTheStats() {
		// These two keys let Play reach world 6 and its level 8, at taps 25 10 and 32 0.
		PersistentData.SetInt("levelProgress100", 6);
		PersistentData.SetInt("levelProgress6", 8);
		Play(6, 8);
		// Finishing level6_8 first shows the congratulation background and footer, with the stats
		// hidden.
		Complete();
		GameObject popup = GameObject.Find("levelCompletePopup");
		Assert.Equal("completeAllLevelsBG", popup.renderer.material.mainTexture.name);
		Assert.True(GameObject.Find("congratsFooter").renderer.enabled);
		Assert.False(GameObject.Find("textTime").renderer.enabled);

		// Tap -17 -10 after 30 frames swaps in the normal background and the stats; with other
		// levels unplayed, the message asks for all of them.
		Do("wait 30;tap -17 -10");
		Assert.Equal("popupBackground", popup.renderer.material.mainTexture.name);
		Assert.Null(GameObject.Find("congratsFooter"));
		Assert.True(GameObject.Find("textTime").renderer.enabled);
		Do("wait 200");
		Assert.Equal("Complete all the levels to\nunlock the secret world!", Text("textNewWorldUnlocked"));
	}

	[Fact]
	public void LastLevelLeftUnlocksTheSecretWorldAndLastMedalsEarnAllStars() {
		// Every level of worlds 0 to 6 except level0_0 is completed beforehand, so finishing
		// level0_0 unlocks world 7.
		for (int i = 0; i < 7; i++) {
			for (int j = 0; j < 9; j++) {
				if (i + j > 0) {
					PersistentData.SetLevelCompleted("level" + i + "_" + j, 5f);
				}
			}
		}
		Play(0, 0);
		Complete();
		Assert.Equal("secretWorldUnlockedBG", GameObject.Find("levelCompletePopup").renderer.material.mainTexture.name);
		Assert.True(PersistentData.IsWorldUnlocked(7));

		// A second start, then all three medals on every level but level0_0, world 7 included. A
		// run of level0_0 earns its three and brings the all-stars background.
		Program.Start(RuntimePlatform.Android, null);
		for (int i = 0; i < 8; i++) {
			for (int j = 0; j < 9; j++) {
				if (i + j > 0) {
					PersistentData.SetHasTimeMedal("level" + i + "_" + j);
					PersistentData.SetHasMinJumpsMedal("level" + i + "_" + j);
					PersistentData.SetHasMinRotateMedal("level" + i + "_" + j);
				}
			}
		}
		Play(0, 0);
		Complete();
		Assert.Equal("allStarsAchievedBG", GameObject.Find("levelCompletePopup").renderer.material.mainTexture.name);
	}

	[Fact]
	public void SpikesRestartTheLevelUntilItIsComplete() {
		Play(0, 0);
		GameEngine first = Engine();
		// Tap -10 0 places the cube where it reaches the spikes. The level then fades out and
		// reloads with a new GameEngine, no cube and reset stats.
		Do("tap -10 0;wait 50");
		Assert.True(GameObject.Find("fade").renderer.enabled);
		Do("wait 50");
		Assert.Equal("level0_0", Level());
		Assert.NotSame(first, Engine());
		Assert.Null(Cube());
		Assert.Equal("0 / 2", Text("statsJumps"));

		Complete();
		// Once the level is complete, a spike hit sent by hand no longer restarts it: the popup is
		// still in place 100 frames later.
		GameObject.Find("spikes").GetComponent<DeathCollision>().SendMessage("OnTriggerEnter", GameObject.Find("floor").collider);
		Do("wait 100");
		Assert.Equal(new Vector3(-16.97f, 6.7f, -33f), GameObject.Find("levelCompletePopup").transform.position);
	}

	[Fact]
	public void PauseStopsTimeDimsTheLightsAndBringsTheMenuIn() {
		Play(0, 0);
		// Ten frames after placing, tap 35 28 pauses: the cube and Time.time stop, sound pauses,
		// the lights dim, the restart and next buttons move, and the pause button shows the play
		// icon.
		Do("tap 0 0;wait 10;tap 35 28");
		Vector3 stopped = Cube().transform.position;
		float time = Time.time;
		Do("wait 20");
		Assert.Equal(stopped, Cube().transform.position);
		Assert.Equal(time, Time.time);
		Assert.True(AudioListener.pause);
		Assert.Equal(3f, GameObject.Find("Point light").GetComponent<Light>().intensity);
		Assert.Equal(0.086f, GameObject.Find("Point light-halo").GetComponent<Light>().color.r);
		Assert.Equal(-4.044116f, GameObject.Find("restart").transform.localPosition.z);
		Assert.Equal(1.489f, GameObject.Find("next").transform.localPosition.z);
		Assert.False(GameObject.Find("next").renderer.enabled);
		Assert.Equal("playIcon", Texture("pause"));

		// A second tap resumes play and puts the lights, buttons and icon back.
		Do("tap 35 28;wait 20");
		Assert.NotEqual(stopped, Cube().transform.position);
		Assert.False(AudioListener.pause);
		Assert.Equal(1f, GameObject.Find("Point light").GetComponent<Light>().intensity);
		Assert.Equal(1.489f, GameObject.Find("restart").transform.localPosition.z);
		Assert.Equal("pauseIcon", Texture("pause"));
	}

	[Fact]
	public void NextLevelButtonIsHiddenOnAWorldsLastLevelAndLeadsToTheMainMenu() {
		// Storing 9 under this key lets Play reach level0_8, where the next button hides and
		// NextLevel names the main menu.
		PersistentData.SetInt("levelProgress0", 9);
		Play(0, 8);
		Assert.False(GameObject.Find("next").renderer.enabled);
		Assert.Equal("mainMenu", Engine().NextLevel());

		// Pause, then tap 25 20 for the world menu; tap 24 0 (-32 + 8 × 7) opens level0_7. Pausing
		// there shows the next button, and NextLevel names level0_8.
		Do("tap 35 28;tap 25 20;wait 100;tap 24 0;wait 100;tap 35 28");
		Assert.Equal("level0_7", Level());
		Assert.True(GameObject.Find("next").renderer.enabled);
		Assert.Equal("level0_8", Engine().NextLevel());
	}

	[Fact]
	public void RestartButtonReloadsTheLevel() {
		Play(0, 0);
		// Two jumps, then pause and tap 15 20; the level restarts with no cube, stats reset and
		// the time scale back to 1.
		Do("tap 0 0;wait 60;tap 0 0;wait 60;tap 35 28;tap 15 20;wait 100");
		Assert.Equal("level0_0", Level());
		Assert.Null(Cube());
		Assert.Equal("0 / 2", Text("statsJumps"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PopupNextButtonLoadsTheNextLevelAndKeepsItSelected() {
		Play(0, 0);
		Complete();
		// Tap -6.97 -3.3 on the popup loads level0_1; back in the world menu, that level's button
		// has its first child lit.
		Do("wait 30;tap -6.97 -3.3;wait 100");
		Assert.Equal("level0_1", Level());
		Do("tap 35 28;tap 25 20;wait 100");
		Assert.Equal("world0", Level());
		Assert.True(GameObject.Find("level0_1").transform.GetChild(0).renderer.enabled);
	}
}
