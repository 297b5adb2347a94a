/*
 * On selection, plays the click sound, records in PersistentData that all levels are completed,
 * then asks the root scene script to load the main menu. The sound manager and root scene objects
 * are looked up by name on each click.
 */
using UnityEngine;

public class ClickableButtonAllLevelsCompleted : ClickableObject {

	public override void Select() {	
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		PersistentData.SetAllLevelsCompleted();		
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();		
		rootScript.LoadNewLevel("mainMenu", true);
	}
}
