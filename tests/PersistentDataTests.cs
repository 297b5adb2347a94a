/*
 * Calls the stored-progress functions directly on a reset engine with no game running, checking
 * completion counts, best times, world unlocks and the all-stars report.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The constructor resets the shared engine before each test, and because tests share this static
/// state, the assembly attribute above runs them one at a time.
/// </summary>
public class PersistentDataTests {

	public PersistentDataTests() {
		Engine.Reset(null);
	}

	[Fact]
	public void FirstCompletionCountsOnceAndTheLowestTimeIsKept() {
		// SetLevelCompleted returns true only when a completion unlocks a world. A repeat
		// completion does not count again, the lowest time (12) is kept, and a level never
		// completed reports -1.
		Assert.False(PersistentData.SetLevelCompleted("level0_0", 20f));
		PersistentData.SetLevelCompleted("level0_0", 12f);
		PersistentData.SetLevelCompleted("level0_0", 30f);

		Assert.Equal(1, PersistentData.GetLevelCompleted(0));
		Assert.Equal(12f, PersistentData.GetTimeScore("level0_0"));
		Assert.Equal(-1f, PersistentData.GetTimeScore("level0_1"));
	}

	[Fact]
	public void EighthCompletionUnlocksTheNextWorldOnce() {
		for (int j = 0; j < 7; j++) {
			Assert.False(PersistentData.SetLevelCompleted("level2_" + j, 5f));
		}
		Assert.False(PersistentData.IsWorldUnlocked(3));

		// The eighth different level unlocks world 3, and a ninth does not report an unlock again.
		Assert.True(PersistentData.SetLevelCompleted("level2_7", 5f));
		Assert.True(PersistentData.IsWorldUnlocked(3));
		Assert.Equal(3, PersistentData.GetNewlyUnlockedWorld());
		Assert.False(PersistentData.SetLevelCompleted("level2_8", 5f));
	}

	[Fact]
	public void WorldSixDoesNotUnlockTheSecretWorld() {
		// All nine levels of world 6 are completed, yet world 7 stays locked.
		for (int j = 0; j < 9; j++) {
			Assert.False(PersistentData.SetLevelCompleted("level6_" + j, 5f));
		}
		Assert.False(PersistentData.IsWorldUnlocked(7));
	}

	[Fact]
	public void AllStarsAreReportedOnlyOnce() {
		for (int i = 0; i < 8; i++) {
			for (int j = 0; j < 9; j++) {
				PersistentData.SetHasTimeMedal("level" + i + "_" + j);
				PersistentData.SetHasMinJumpsMedal("level" + i + "_" + j);
				if (i + j > 0) {
					PersistentData.SetHasMinRotateMedal("level" + i + "_" + j);
				}
			}
		}
		Assert.False(PersistentData.AllStarsHaveBeenEarned());

		// The loops set all three medals on 72 levels except this one; adding it makes the report
		// true once, and the next call gives false.
		PersistentData.SetHasMinRotateMedal("level0_0");
		Assert.True(PersistentData.AllStarsHaveBeenEarned());
		Assert.False(PersistentData.AllStarsHaveBeenEarned());
	}
}
