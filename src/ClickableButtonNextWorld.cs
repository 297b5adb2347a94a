/*
 * Moves the world menu forward one world. Start computes the next world number from the root scene
 * and removes the button when that world is still locked, so Select is only reachable for an
 * unlocked world. Select loads that world's scene and stores it as the last selected world.
 */
using UnityEngine;

public class ClickableButtonNextWorld : ClickableObject
{
	private int nextWorld;
	private RootSceneScript rootScript;
	
	void Start() {
		GameObject rootScene = GameObject.Find("rootScene");
		rootScript = rootScene.GetComponent<RootSceneScript>();
				
		nextWorld = rootScript.GetCurrentWorldNum() + 1;
		if (PersistentData.IsWorldUnlocked(nextWorld) == false) {
			Destroy(this.gameObject);
		}
	}
	
	public override void Select() {
		
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		rootScript.LoadNewLevel("world" + nextWorld, true);		
		PersistentData.SetLastSelectedWorld("world" + nextWorld);
	}
}
