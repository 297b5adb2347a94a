/*
 * Toggles the game's pause state and swaps its own icon to match. Start caches the parent's menu
 * controller and the sound player and shows the pause icon. Each Select checks the static pause
 * flag, then either resumes and hides the menu or pauses and shows it.
 */
using UnityEngine;

public class ClickableButtonPause : ClickableObject
{
	IngameMenuController menuController;
	SoundPlayer soundPlayer;	
	
	/// <summary>
	/// Indexed by the Icon enum, so it needs at least two entries: the pause icon at 0 and the play
	/// icon at 1.
	/// </summary>
	public Texture[] icons;
	private enum Icon {
		pause,
		play
	}
	
	void Start() {	
		menuController = transform.parent.GetComponent<IngameMenuController>();
		renderer.material.mainTexture = icons[(int)Icon.pause];
		
		GameObject soundManager = GameObject.Find("soundManager");
		soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
	}
		
	public override void Select() {
		soundPlayer.PlayButtonClickSound();
		
		if (PauseGameController.IsGamePaused() == true) {
			PauseGameController.UnPauseGame();
			menuController.DisableMenu();
			// While the game runs, the icon offers pause; while it is paused, the icon offers
			// play.
			renderer.material.mainTexture = icons[(int)Icon.pause];
		} else {
			PauseGameController.PauseGame();
			menuController.EnableMenu();
			renderer.material.mainTexture = icons[(int)Icon.play];
		}
	}
}
