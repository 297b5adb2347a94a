/*
 * Runs one level. Start parses the level name into a level number and a next-level name, loads the
 * level's par time, jumps and flips from the score sheet, and shows medals already earned.
 * StartTimer begins timing and supplies the sphere whose counts are scored. AddPickupCollected
 * counts pickups and, on the last one, stops the timer and flags completion. FixedUpdate refreshes
 * the in-game stats and, a short delay after completion, awards medals, records progress in
 * PersistentData, picks one message and opens the level-complete popup. Death restarts the level.
 */
using UnityEngine;

public class GameEngine : MonoBehaviour {
	
	public int totalPickups = 4;
	
	private int pickupsCollected;
	
	private bool loadNewLevel;
	/// <summary>
	/// Delay before the popup, counted down by 0.05 per fixed step after completion, so a start
	/// value of 0.5 lasts about ten steps.
	/// </summary>
	private float loadNewLevelTimer = 0.5f;

	private bool levelCompleted;

	/// <summary>
	/// Seconds since StartTimer, frozen once countTime is cleared on completion.
	/// </summary>
	private float scoreTimer;
	private float startTime;
	private bool countTime;
	
	/// <summary>
	/// Par values from the score sheet; they stay 0 when no row is found.
	/// </summary>
	private int scoreMaxJumps;
	private int scoreMaxFlips;
	private float scoreMaxTime;
	
	/// <summary>
	/// Set only by StartTimer. The completion path and Death both call into it, so StartTimer must
	/// run before either of them.
	/// </summary>
	private SphereController sphereController;
	private IngameMenuController menuController;
	private SoundPlayer soundPlayer;
	private RootSceneScript rootScript;
	
	private int currentLevel;
	private string nextLevel = string.Empty;

	void Start() {
		GameObject ingameMenu = GameObject.Find("ingameMenu");
		menuController = ingameMenu.GetComponent<IngameMenuController>();  
		if (menuController == null) {
			Debug.LogError("No menu found...");
		}
		
		GameObject soundManager = GameObject.Find("soundManager");
		soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		
		GameObject rootScene = GameObject.Find("rootScene");
		rootScript = rootScene.GetComponent<RootSceneScript>();
		string levelName = rootScript.GetLevelName();
		
		// Demo names carry the level number after free: five characters means one digit, e.g.
		// free3 gives 3, and a longer name uses the last two characters, e.g. free12 gives 12.
		if (levelName.Substring(0,4) == "free") { // demo mode
			if (levelName.Length == string.Concat("free","0").Length) {
				currentLevel = int.Parse(levelName.Substring(levelName.Length - 1,1));				
			}
			else {
				currentLevel = int.Parse(levelName.Substring(levelName.Length - 2,2));				
			}
			
			GameObject levelNumber = GameObject.Find("level_number");
			TextMesh levelNumberText = levelNumber.GetComponent<TextMesh>();
			// The displayed number is one past the parsed number, and it also names the following
			// level.
			int displayLevelNumber = currentLevel + 1;
			levelNumberText.text = string.Empty + displayLevelNumber;
			
			// Demo levels up to 14 lead to the next free level, e.g. free3 leads to free4; from 15
			// on, the next target is the buy scene.
			if (currentLevel < 15) {
				nextLevel = "free" + displayLevelNumber;
			} else {
				nextLevel = "buyGameScene";				
			}
			
			ScoreSheetController scoreController = rootScene.GetComponent<ScoreSheetController>();
			string[] scoreRow = scoreController.GetLevelScoreSheet(rootScript.GetLevelName());
			
			if (scoreRow != null) {
				// Row layout: index 1 holds the par time, index 2 the flips and index 3 the jumps.
				scoreMaxJumps = int.Parse(scoreRow[3]);
				scoreMaxFlips = int.Parse(scoreRow[2]);
				scoreMaxTime = float.Parse(scoreRow[1]);
			} else {
				Debug.LogError("Score sheet not found!");
			}
		} else {
			// Full-game names end in a single-digit level number, e.g. level6_8 gives 8.
			currentLevel = int.Parse(levelName.Substring(levelName.Length - 1,1));
			
			GameObject levelNumber = GameObject.Find("level_number");
			TextMesh levelNumberText = levelNumber.GetComponent<TextMesh>();
			int displayLevelNumber = currentLevel + 1;
			levelNumberText.text = string.Empty + displayLevelNumber;
			
			if (currentLevel < 8) {
				// Replaces the last character with the next number, e.g. level2_3 leads to
				// level2_4; level 8 leads back to the main menu.
				nextLevel = levelName.Substring(0,levelName.Length-1) + displayLevelNumber;
			} else {
				nextLevel = "mainMenu";
			}
			
			ScoreSheetController scoreController = rootScene.GetComponent<ScoreSheetController>();
			string[] scoreRow = scoreController.GetLevelScoreSheet(rootScript.GetLevelName());
			
			if (scoreRow != null) {
				scoreMaxJumps = int.Parse(scoreRow[3]);
				scoreMaxFlips = int.Parse(scoreRow[2]);
				scoreMaxTime = float.Parse(scoreRow[1]);
			} else {
				Debug.LogError("Score sheet not found!");
			}		
		}
				
		// Shows the medals already stored for this level before play begins.
		menuController.ShowEarnedMedals(PersistentData.GetHasTimeMedal(rootScript.GetLevelName()), 
				PersistentData.GetHasJumpsMedal(rootScript.GetLevelName()),
				PersistentData.GetHasRotateMedal(rootScript.GetLevelName())
		);
	}
	
	public string NextLevel() {
		return nextLevel;
	}
		
	public void StartTimer(SphereController sController) {
		countTime = true;
		startTime = Time.time;
		sphereController = sController;
	} 
	
	public void AddPickupCollected() {
		
		soundPlayer.PlayNewPickupSound();
		
		pickupsCollected++;
    	// Because the test is greater-or-equal, completion still triggers if a pickup is counted
    	// past the total.
    	if (pickupsCollected >= totalPickups) {
			soundPlayer.PlayPickupSoundLevelComplete();
			// Clearing countTime freezes scoreTimer at the moment of completion, and loadNewLevel
			// starts the popup countdown in FixedUpdate.
			loadNewLevel = true;
			levelCompleted = true;
			countTime = false;
		}
	}
	
	void FixedUpdate() {
		
		// Until StartTimer supplies a sphere, jumps and flips show as 0.
		if (menuController != null) {
			if (sphereController != null) {
				menuController.SetStats( 
					scoreTimer.ToString("n1") + " / " + scoreMaxTime.ToString("n1"),
					string.Empty + sphereController.GetJumpCount() + " / " + scoreMaxJumps,
					string.Empty + sphereController.GetRotationCount() + " / " + scoreMaxFlips
				);
			} else {
				menuController.SetStats( 
							scoreTimer.ToString("n1") + " / " + scoreMaxTime.ToString("n1"),
							string.Empty + 0 + " / " + scoreMaxJumps,
							string.Empty + 0 + " / " + scoreMaxFlips
						);
			}
		}
		
		if (countTime == true) {
			scoreTimer = Time.time - startTime;
		}
		
		if (loadNewLevel == true) {
			
			loadNewLevelTimer -= 0.05f;
			if (loadNewLevelTimer < 0) {
				
				GameObject levelComplete = GameObject.Find("levelCompletePopup");
		        LevelCompleteScript levelCompleteController = levelComplete.GetComponent<LevelCompleteScript>();
				
				// schedule medal display
				
				float floatScore = ((int)(scoreTimer * 10))/10.0f;
				// The time was truncated to one decimal above, e.g. 12.37 s becomes 12.3 s and
				// earns the medal against a par of 12.3. Each medal follows the same rule: one
				// already held is shown at once; otherwise, if this run meets its par, the medal
				// is stored and shown with a delay.
				if (PersistentData.GetHasTimeMedal(rootScript.GetLevelName())) {
					levelCompleteController.ShowTimeMedal();
				} else {
					if (scoreMaxTime >= floatScore) {
						 PersistentData.SetHasTimeMedal(rootScript.GetLevelName());									
						 levelCompleteController.ShowTimeMedalDelayed();
					}
				}				
				
				if (PersistentData.GetHasJumpsMedal(rootScript.GetLevelName())) {
					levelCompleteController.ShowJumpsMedal();
				} else {
					// Jumps and flips meet par when they are at or below the sheet's maximum, e.g.
					// 5 jumps against a par of 5 earns the medal.
					if (scoreMaxJumps >= sphereController.GetJumpCount()) {
						PersistentData.SetHasMinJumpsMedal(rootScript.GetLevelName());									
						levelCompleteController.ShowJumpsMedalDelayed();
					}					
				}
				
				if (PersistentData.GetHasRotateMedal(rootScript.GetLevelName())) {
					levelCompleteController.ShowFlipsMedal();
				} else {
					if (scoreMaxFlips >= sphereController.GetRotationCount()) {
						PersistentData.SetHasMinRotateMedal(rootScript.GetLevelName());									
						levelCompleteController.ShowFlipsMedalDelayed();
					}
				}
				
				// Read before SetLevelCompleted records this run, so it tells whether the level
				// was finished on an earlier run.
				bool alreadyCompletedBefore = PersistentData.CurrentLevelHasBeenCompleted(rootScript.GetLevelName());
				
				// SetLevelCompleted reports whether this completion unlocked a new world, and that
				// message takes priority over every other one.
				bool newWorldUnlocked = PersistentData.SetLevelCompleted(rootScript.GetLevelName(), scoreTimer);
				if (newWorldUnlocked) {
					levelCompleteController.ShowNewWorldUnlockedMessage();	
				} else {
					
					// Only one message is shown. After the new-world check, the order is: the
					// secret-world message on a first completion below world 7 once every level is
					// done, then the hint after first finishing level6_8, then the all-levels
					// message after first finishing level7_8, then the all-stars message.
					if ((PersistentData.AllLevelsHaveBeenCompleted() == true)
						&& (rootScript.GetCurrentWorldNum() < 7)
						&& (alreadyCompletedBefore == false)) {
							levelCompleteController.ShowSecretWorldUnlockedMessage();
					} else {
						
						if ((rootScript.GetLevelName() == "level6_8") && (alreadyCompletedBefore == false)) {
							levelCompleteController.ShowCompleteAllLevelsToUnlockSecretWorldMessage();
						}
						else {
						
							if ((rootScript.GetLevelName() == "level7_8") && (alreadyCompletedBefore == false)) {
								levelCompleteController.ShowAllLevelsCompletedMessage();
							} else {
								if (PersistentData.AllStarsHaveBeenEarned()) {
									levelCompleteController.ShowAllStarsAchievedMessage();
								}
							}
						}
						
					}
				}
				
				// The statistics use the untruncated time, formatted to one decimal.
				levelCompleteController.SetStatistics( 
					scoreTimer.ToString("n1") + " / " + scoreMaxTime.ToString("n1"),
					sphereController.GetJumpCount() + " / " + scoreMaxJumps,
					sphereController.GetRotationCount() + " / " + scoreMaxFlips
				);	
				
				// The shown number is one past the parsed level number, matching the in-game
				// label.
				levelCompleteController.SetLevelCompleteNumber(currentLevel + 1);
				
				levelCompleteController.Activate();
				
				// Cleared so that the popup is built only once per completion.
				loadNewLevel = false;
			}
		}
	}
	
	/// <summary>
	/// DeathCollision checks this, so touching a death trigger after finishing the level does
	/// nothing.
	/// </summary>
	public bool LevelCompleted() {
		return levelCompleted;
	}
		
	public void Death() {
		// Relies on StartTimer having set the sphere controller.
		sphereController.SetIsDeath();		
		soundPlayer.PlayHeroDieSound();
		
		rootScript.RestartLevel();
	}	
}
