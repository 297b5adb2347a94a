/*
 * Forwards a click to the parent's HelpScreenScript to go back one page, caching that script and
 * the sound player in Start.
 */
using UnityEngine;

public class ClickableButtonPrevHelpPage : ClickableObject
{
	SoundPlayer soundPlayer;
	HelpScreenScript helpScreen;
	
	void Start() {	
		helpScreen = transform.parent.GetComponent<HelpScreenScript>();
		
		GameObject soundManager = GameObject.Find("soundManager");
		soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
	}
	
	public override void Select() {
		// The sound plays only while the button is drawn; GotoPrevScreen itself ignores the call
		// at the first page.
		if (renderer.enabled == true) {
			soundPlayer.PlayButtonClickSound();
		}
		
		helpScreen.GotoPrevScreen();
	}
}
