/*
 * Adds an enabled flag to a clickable object. Select plays the shared click sound and calls the
 * overridable DoSelectAction only while the flag is set, and Enable and Disable toggle it. The
 * flag starts false, so a button does nothing until Enable is called.
 */
using UnityEngine;

public class ClickableButton : ClickableObject {

	private bool isEnabled;

	virtual public void DoSelectAction() {
	
	}
		
	public override void Select() {
		if (isEnabled == true) {
			GameObject soundManager = GameObject.Find("soundManager");
			SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();  
			if (soundPlayer == null) {
				Debug.LogError("No sound manager found...");
			}
			soundPlayer.PlayButtonClickSound();
			
			DoSelectAction();
		}
	}
		
	public void Disable() {
		isEnabled = false;
	}
	
	public void Enable() {
		isEnabled = true;
	}
}
