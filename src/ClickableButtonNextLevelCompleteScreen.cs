/*
 * On selection, plays the click sound and tells the LevelCompleteScript on the parent object to
 * activate its popup elements.
 */
using UnityEngine;

public class ClickableButtonNextLevelCompleteScreen : ClickableObject
{
	public override void Select() {		
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>(); 
		soundPlayer.PlayButtonClickSound();
		
		LevelCompleteScript levelCompleteController = transform.parent.GetComponent<LevelCompleteScript>();
		levelCompleteController.ActivatePopupElements();
	}
}
