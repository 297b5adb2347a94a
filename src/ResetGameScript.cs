/*
 * Deletes all saved PlayerPrefs data whenever the component is reset in the editor.
 */
using UnityEngine;

public class ResetGameScript : MonoBehaviour {
	
	void Reset () {
		PersistentData.ResetGame();
	}
	
}
