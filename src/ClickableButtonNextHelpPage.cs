/*
 * Forwards a click to the parent's HelpScreenScript to advance one page, caching that script and
 * the sound player in Start.
 */
using UnityEngine;

public class ClickableButtonNextHelpPage : ClickableObject
{
	HelpScreenScript helpScreen;
	SoundPlayer soundPlayer;
	
	void Start() {	
		helpScreen = transform.parent.GetComponent<HelpScreenScript>();
		
		GameObject soundManager = GameObject.Find("soundManager");
		soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
	}
	
	public override void Select() {	
		// The click sound plays only while the button is drawn, but the page change is attempted
		// either way and is bounded by the help screen itself.
		if (renderer.enabled == true) {
			soundPlayer.PlayButtonClickSound();
		}
		
		helpScreen.GotoNextScreen();
	}
}
