/*
 * Pages through help images on this object's material. currentScreen starts at 0, so Start hides
 * the previous-page button. GotoNextScreen and GotoPrevScreen move one page within the bounds of
 * screens, swap the texture, and show or hide the two buttons so that each end hides the button
 * leading past it.
 */
using UnityEngine;

public class HelpScreenScript : MonoBehaviour
{
	public Texture[] screens;
	
	private int currentScreen;
	
	public GameObject buttonNextScreen;
	public GameObject buttonPrevScreen;

	void Start() {
		DisableButton(buttonPrevScreen);
	}
	
	void EnableButton(GameObject button) {
		button.renderer.enabled = true;
		// GetComponentInChildren<Transform> returns the button's own transform, and enumerating a
		// Transform visits its direct children, so this loop covers only the button's immediate
		// children.
		foreach (Transform child in button.GetComponentInChildren<Transform>()) {
			child.renderer.enabled = true;
		}
		button.collider.isTrigger = false;
	}

	void DisableButton(GameObject button) {
		button.renderer.enabled = false;
		foreach (Transform child in button.GetComponentInChildren<Transform>()) {
			child.renderer.enabled = false;
		}
		button.collider.isTrigger = true;
	}
	
	public void GotoNextScreen() {
		// At the last page the call changes nothing, e.g. with three screens the index stops at 2.
		if (currentScreen < screens.GetLength(0)-1) {
			currentScreen++;
			
			EnableButton(buttonPrevScreen);
			renderer.material.mainTexture = screens[currentScreen];
			if (currentScreen == screens.GetLength(0)-1) {
				DisableButton(buttonNextScreen);
			}
		}
	}
	
	public void GotoPrevScreen() {
		if (currentScreen > 0) {
			currentScreen--;
			
			EnableButton(buttonNextScreen);
			renderer.material.mainTexture = screens[currentScreen];			
			if (currentScreen == 0) {
				DisableButton(buttonPrevScreen);
			}
		}
	}
}
