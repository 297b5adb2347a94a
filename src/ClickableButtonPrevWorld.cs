/*
 * Moves the world menu back one world. It plays the click sound, reads the current world number
 * from the root scene, loads the world one lower and stores that world as the last selected one.
 */
using UnityEngine;

public class ClickableButtonPrevWorld : ClickableObject
{
	public override void Select() {
		
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();		
		
		// E.g. from world 3 this loads world2.
		int nextWorld = rootScript.GetCurrentWorldNum() - 1;
		rootScript.LoadNewLevel("world" + nextWorld, true);	
		PersistentData.SetLastSelectedWorld("world" + nextWorld);
	}
}
