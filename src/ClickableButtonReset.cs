using UnityEngine;

/// <summary>
/// Plays the click sound, clears saved progress through PersistentData.ResetGame, then loads the
/// main menu through the root scene script.
/// </summary>
public class ClickableButtonReset : ClickableObject
{
	public override void Select() {
				
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		PersistentData.ResetGame();
		
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();		
		rootScript.LoadNewLevel("mainMenu", true);		
	}
}
