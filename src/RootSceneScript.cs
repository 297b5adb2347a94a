/*
 * Loads every other scene additively on top of this root scene. It tracks the current level's name
 * so the root object with that name can be destroyed on the next load. Start resets some session
 * preferences, loads the start scene and fades out. Later loads go through LoadNewLevel, which
 * unpauses the game and hands LoadNewLevelDelayed to the fade controller as the callback. It also
 * picks background music per world and holds the current world number and its initial unlocked
 * level count for other scripts.
 */
using UnityEngine;

public class RootSceneScript : MonoBehaviour {
	
	private string curLevel;
	// Ändra efter menyn
	private string nextLevel;
	
	private int curWorldInitialUnlockedLevels;
	
	private int worldNum;
	
	public AudioClip levelSelectMusic;
	public AudioClip[] worldMusic;
		
	public string startScene = "mainMenu";
	
	private bool loadAdditive = true;
	
	private FadeController fadeController;
	
	public GameObject text3D;
	private TextMesh FPStext;
		
	// Use this for initialization
	void Start () {
		
		// setta enkelt värde på persist variabler vid spelstart
		
		//om ipad
		if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			// förhindra automatisk lockning av skärm
			iPhoneSettings.screenCanDarken=false;
			// förhindra autorotation av mjukvarutangentbord
			iPhoneKeyboard.autorotateToPortrait=false;
		}
		
		// -1 leaves no world marked as newly unlocked at launch, since unlocks store world numbers
		// 0 and up.
		PersistentData.SetNewlyUnlockedWorld(-1);
		
		
		PersistentData.SetLastSelectedWorld("world9");
		
		
		curLevel = startScene;
		Application.LoadLevelAdditive(curLevel);
		
		GameObject fade = GameObject.Find("fade");
		// Without an object named "fade", fadeController stays null and LoadNewLevel will throw.
		if(fade != null){
			fadeController = fade.GetComponent<FadeController>();
			fadeController.FadeOut();
		}
		
		
		FPStext = (text3D.GetComponent("TextMesh") as TextMesh);
		
	}
		
	public void SetCurrentWorldNum(int world){
		
		worldNum = world;
		
	}
	
	public int GetCurrentWorldNum(){
		
		return worldNum;
	}
	
	public void SetCurWorldInitialUnlockedLevels(int unlockedLevels){
		curWorldInitialUnlockedLevels = unlockedLevels;
	}
	
	public int GetCurWorldInitialUnlockedLevels(){
		return curWorldInitialUnlockedLevels;
	}
	
	public string GetLevelName(){
		
		return curLevel;
	}
	
	public void ChangeMusic(string level){
		
		// A level of world W plays worldMusic[W]; every other scene plays the level select music.
		AudioClip music = levelSelectMusic;
		if(level.StartsWith("level")){
			// "level3_4" plays worldMusic[3], so worldMusic needs an entry for every world digit
			// that appears at index 5.
			music = worldMusic[int.Parse(level.Substring(5,1))];
		}
		
		// Restarting only on a change lets one world's track continue across its levels and across
		// RestartLevel.
		if(audio.clip != music){
			audio.clip = music;
			audio.Play();
		}
	}
	
	public void RestartLevel(){
		
		ChangeMusic(curLevel);
		
		LoadNewLevel(curLevel, true);
		
	}
	
	public void LoadNewLevelWithoutFade(string newLevel){
		
		// Relies on the level's root object sharing the scene's name; if none is found, the new
		// scene still loads on top.
		GameObject oldLevel = GameObject.Find(curLevel);
		if(oldLevel != null){
			Destroy(oldLevel);
		
		}
			
		curLevel = newLevel;
		Application.LoadLevelAdditive(newLevel);
	}
	
	public void LoadNewLevel(string newLevel, bool lAdditive){

		//avpausa spel
		if(PauseGameController.IsGamePaused()){
			PauseGameController.UnPauseGame();
		}		
		
		// The callback reads loadAdditive and nextLevel, which are set here.
		fadeController.FadeInOut(LoadNewLevelDelayed);
		loadAdditive = lAdditive;
		
		nextLevel = newLevel;
			
	}
	
	public void LoadNewLevelDelayed(){
		if(loadAdditive){
			GameObject oldLevel = GameObject.Find(curLevel);
			if(oldLevel != null){
				Destroy(oldLevel);
			
			}
			curLevel = nextLevel;
			Application.LoadLevelAdditive(nextLevel);
		}else{
			
			// A non-additive load replaces every open scene, including this root, and curLevel
			// keeps its old value.
			Application.LoadLevel(nextLevel);
		}
	}
	
	public FadeController GiveMeTheFadeController(){
		return fadeController;
	}
	
	
}
