/*
 * Returns from a level to the world menu it belongs to, working out the menu scene from the
 * current level name.
 */
using UnityEngine;

public class ClickableButtonBackToWorldMenu : ClickableButton {

	public override void DoSelectAction() {
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();
		string worldMenu = rootScript.GetLevelName();
		string worldToLoad;
		// Names that start with free go to the demo world; otherwise the character at index 5 is
		// the world digit, e.g. level6_8 gives world6.
		if (worldMenu.Substring(0,4) == "free") {
			worldToLoad = "demoWorld";
		} else {
			worldToLoad = "world" + worldMenu.Substring(5,1);			
		}
		rootScript.LoadNewLevel(worldToLoad,true);
	}
}
