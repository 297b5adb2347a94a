/*
 * Stores player progress in Unity PlayerPrefs through static methods: the best time per level
 * under the level's own name, three medal flags per level, a count of completed levels per world,
 * and the highest unlocked world. SetLevelCompleted is the main entry point. On a level's first
 * completion it raises that world's count, may unlock the next world, and then records the time.
 * The completion check reads that same time key, so the order of these steps matters. The two
 * scans over the fixed level grid also write keys as a side effect, and the remaining methods are
 * thin wrappers over single keys.
 */
using UnityEngine;

public class PersistentData : MonoBehaviour {

	/// <summary>
	/// Keeps only the lowest time. With 12.5 stored, 10.2 overwrites it and 14 leaves it unchanged,
	/// while a level with no stored time takes the first value it is given.
	/// </summary>
	public static void SetTimeScore(string levelName, float time){
		
			if(PlayerPrefs.HasKey(levelName)){
				float previousTimeScore = PlayerPrefs.GetFloat(levelName);
				if(previousTimeScore > time){
					PlayerPrefs.SetFloat(levelName, time);
				}
			}else{
				
				PlayerPrefs.SetFloat(levelName, time);
			}
		
	
	}
	
	/// <summary>
	/// Returns -1 when the level has no stored time, so callers can tell it apart from a real time.
	/// </summary>
	public static float GetTimeScore(string levelName){
		
		if(PlayerPrefs.HasKey(levelName)){
			return PlayerPrefs.GetFloat(levelName);
		}else{
			
			return -1f;
		}
		
		
		
	}
	
	/// <summary>
	/// Each medal flag is a key made of "timeMedal", "jumpsMedal" or "rotateMedal" followed by the
	/// level name, set to 1; only ResetGame removes it.
	/// </summary>
	public static void SetHasTimeMedal(string levelName){
		
		PlayerPrefs.SetInt("timeMedal" + levelName, 1);
		
	}
	
	public static bool GetHasTimeMedal(string levelName){
		
		// PlayerPrefs.GetInt reads a missing key as 0, so a level whose flag was never set reports
		// no medal.
		if(PlayerPrefs.GetInt("timeMedal" + levelName) > 0){
			return true;
		}else{
			return false;
		}
	
		
	}
	
	public static void SetHasMinJumpsMedal(string levelName){
		
		PlayerPrefs.SetInt("jumpsMedal" + levelName, 1);
		
	}
	
	public static bool GetHasJumpsMedal(string levelName){
		
		if(PlayerPrefs.GetInt("jumpsMedal" + levelName) > 0){
			return true;
		}else{
			return false;
		}
	
		
	}
	
	public static void SetHasMinRotateMedal(string levelName){
		
		PlayerPrefs.SetInt("rotateMedal" + levelName, 1);
		
	}
	
	public static bool GetHasRotateMedal(string levelName){
		
		if(PlayerPrefs.GetInt("rotateMedal" + levelName) > 0){
			return true;
		}else{
			return false;
		}
	
		
	}
	
	//anropas inom SetLevelCompleted
	private static void UnlockNewWorld(int world){
			
		// "levelProgress100" holds the highest unlocked world number rather than a count, and is a
		// different key from "levelProgress1000", the counter used for free levels.
		PlayerPrefs.SetInt("levelProgress100", world);		
			
		SetNewlyUnlockedWorld(world);
		
	}
	
	public static void SetNewlyUnlockedWorld(int world){
		PlayerPrefs.SetInt("newlyUnlockedWorld", world);
	}
	
	public static int GetNewlyUnlockedWorld(){
		return PlayerPrefs.GetInt("newlyUnlockedWorld");
	}
	
	
	public static bool CurrentLevelHasBeenCompleted(string lvl){
			// A level counts as completed when a positive time is stored under its name; an unset
			// key reads 0, so a new level reports false.
			if(PlayerPrefs.GetFloat(lvl) > 0){
				return true;
			}else{
				return false;
			}
	}
	
	public static bool AllLevelsHaveBeenCompleted(){
		
		bool allWorlds = true;
		
		// Checks "level0_0" through "level6_8" only; success is what unlocks world 7.
		for(int i=0; i<7; i++){
			
			for(int j=0; j<9; j++){
				
				if(!CurrentLevelHasBeenCompleted("level" + i + "_" + j)){
					// Break leaves only the inner loop; the outer loop goes on, but the result is
					// already false.
					allWorlds = false;
					//break loop
					break;
				}
				
				
			}
			
		}
		
		if(allWorlds){
			int unlockedWorlds = PlayerPrefs.GetInt("levelProgress100");
			
			// Unlocks world 7 only while the highest unlocked world is below 7, so later calls
			// don't mark it as newly unlocked again.
			if(unlockedWorlds < 7){
				UnlockNewWorld(7);
			}
			
		}
		
		return allWorlds;
		
	}
	
	public static bool AllStarsHaveBeenEarned(){
		
		// Once the flag is set, this returns false without scanning, so true comes only from the
		// call that first finds every medal.
		if(PlayerPrefs.GetInt("allStarsEarned") == 1){
			return false;
		}
		
		string lvl;
		
		bool allWorlds = true;
		
		// Scans worlds 0 to 7, levels 0 to 8; each level needs all three medals.
		for(int i=0; i<8; i++){
			
			for(int j=0; j<9; j++){
				
				lvl = "level" + i + "_" + j;
				
				if(!GetHasTimeMedal(lvl) || !GetHasJumpsMedal(lvl) || !GetHasRotateMedal(lvl)){
					
					allWorlds = false;
					//break loop
					break;
				}
				
				
			}
			
		}
		
		if(allWorlds){
			PlayerPrefs.SetInt("allStarsEarned", 1);
		}
		
		return allWorlds;
		
	}
	
	//---------------DEBUG FUNKTIONER--------
	
	public static void SetAllLevelsCompleted(){
		
		for(int i=0; i<7; i++){
			for(int j=0; j<9; j++){
						// Goes through SetLevelCompleted, so counters and world unlocks change as
						// they would in play; 5.1 is kept only if lower than a stored time.
						SetLevelCompleted("level" + i + "_" + j, 5.1f);
			}
		}
		
		for(int k=0; k<8; k++){
			SetLevelCompleted("level7_" + k, 5.1f);
		}
		
	}
	
	public static void SetAllStarsHaveBeenEarned(){
		
		string lvl;
		
		for(int i=1; i<8; i++){
			for(int j=0; j<9; j++){
						lvl = "level" + i + "_" + j;
						SetHasTimeMedal(lvl);
						SetHasMinRotateMedal(lvl);
						SetHasMinJumpsMedal(lvl);
			}
		}
		
		// World 0 is filled only for levels 1 to 8.
		for(int k=1; k<9; k++){
			
			lvl = "level0_" + k;
						SetHasTimeMedal(lvl);
						SetHasMinRotateMedal(lvl);
						SetHasMinJumpsMedal(lvl);
			
		}
		
	}
	
	//--------------------------------------
	
	// Returnerar true om man uppnår 8 avklarade banor i en värld och detta leder till att en ny värld inkomnar.
	public static bool SetLevelCompleted(string levelName, float time){
		bool newWorldUnlocked = false;
		
		if(CurrentLevelHasBeenCompleted(levelName)){
			
		}else{
					
			string world;
			
			// Names starting with "free" use the counter suffix "1000"; other names must carry the
			// world digit at index 5, so "level3_4" gives "3". Shorter names make Substring throw.
			if(levelName.Substring(0,4) == "free"){
				world = "1000";
			}else{
				world = levelName.Substring(5,1);
			}
			
			PlayerPrefs.SetInt("levelProgress" + world, PlayerPrefs.GetInt("levelProgress" + world) + 1);
				
			// True from the eighth first completion onward; for example, finishing a world's
			// eighth distinct level raises its counter to 8.
			if(PlayerPrefs.GetInt("levelProgress" + world) > 7){
				
					
					// Only worlds 0 to 5 unlock a successor; free levels parse to 1000 and never
					// unlock one.
					if(int.Parse(world) < 6){ // 0-3 test version 0-5 live version
						
						int unlockedWorlds = PlayerPrefs.GetInt("levelProgress100");
						
						// Skips the unlock when that world is already open, so replays don't set
						// the newly-unlocked marker again.
						if(unlockedWorlds < (int.Parse(world) +1)){
						
							//unlocka ny värld
							newWorldUnlocked = true;
							UnlockNewWorld(int.Parse(world) + 1);
						}
						
				}
			}
		
		
		
		}
		
		// Must run after the completion check: once a time is stored the level reads as completed,
		// and the counter would never rise.
		SetTimeScore(levelName, time);
		
		return newWorldUnlocked;
		
		
	}
	
	public static bool IsWorldUnlocked(int world){
		
		// With no key stored the value reads 0, so world 0 is unlocked and every higher world is
		// locked.
		if(PlayerPrefs.GetInt("levelProgress100") < world){
			//världen är låst
			return false;
		}else{
			//världen är upplåst
			return true;
		}
		
	}
	
	/// <summary>
	/// Raises the world counter to initialUnlockedLevels - 1 and never lowers it; with 3 initial
	/// levels a counter of 0 becomes 2, while 5 stays 5.
	/// </summary>
	public static void SetInitialLevelsCompleted(int world, int initialUnlockedLevels){
		
		if(PlayerPrefs.GetInt("levelProgress" + world) < (initialUnlockedLevels-1)){
			
			PlayerPrefs.SetInt("levelProgress" + world, initialUnlockedLevels-1);
			
		}
		
		
	}
	
	public static int GetLevelCompleted(int currentWorld){
		
		return PlayerPrefs.GetInt("levelProgress" + currentWorld);
	}
	
	public static void SetLastSelectedWorld(string world){		
		
		// Only the last character is parsed, so "world9" gives 9 and a name ending in a non-digit
		// makes int.Parse throw.
		int worldNum = int.Parse(world.Substring((world.Length-1), 1));
		
		PlayerPrefs.SetInt("lastSelectedWorld", worldNum);
		SetLastSelectedLevel(0);
	}
	
	public static string GetLastSelectedWorld(){
		
		int worldNum = PlayerPrefs.GetInt("lastSelectedWorld");
		return "world" + worldNum;
	}
	
	public static void SetLastSelectedLevel(int lvl){
		PlayerPrefs.SetInt("lastSelectedLevel", lvl);
	}
	
	public static bool IsLastSelectedLevel(int lvl){
		
		if(lvl == PlayerPrefs.GetInt("lastSelectedLevel")){
			return true;
		}else{
			return false;
		}
		
	}
	
	public static void SetInt(string name, int value){
		PlayerPrefs.SetInt(name, value);		
	}
	
	public static void SetFloat(string name, float value){
		PlayerPrefs.SetFloat(name, value);		
	}
	
	public static void SetString(string name, string value){
		PlayerPrefs.SetString(name, value);		
	}
	
	public static float GetInt(string name){		
		return PlayerPrefs.GetInt(name);				
	}
	
	public static float GetFloat(string name){		
		return PlayerPrefs.GetFloat(name);		
	}	
	
	public static string GetString(string name){		
		return PlayerPrefs.GetString(name);		
	}
	
	public static void ResetGame(){
		//Resetar alla värden samt nollställer sparfilen som lagrar all data!
		PlayerPrefs.DeleteAll();
	}
	
		
	public static void SetGameHasStarted(){
		if(!PlayerPrefs.HasKey("gameStarted")){
				PlayerPrefs.SetInt("gameStarted",1);
		}
	}
	
}
