using UnityEngine;

/// <summary>
/// When enabled and selected, after the base click sound, asks the root scene script to restart the
/// current level.
/// </summary>
public class ClickableButtonRestart : ClickableButton
{
	public override void DoSelectAction() {
		
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();
		rootScript.RestartLevel();
	}
}
