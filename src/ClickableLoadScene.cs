using UnityEngine;

/// <summary>
/// Generic menu button: on selection, plays the click sound and has the root scene script load the
/// scene named in levelToLoad.
/// </summary>
public class ClickableLoadScene : ClickableObject {

	/// <summary>
	/// Scene name passed straight to LoadNewLevel; it is set separately on each instance.
	/// </summary>
	public string levelToLoad;
	
	public override void Select() {	
		
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();		
		rootScript.LoadNewLevel(levelToLoad, true);
	}
}
