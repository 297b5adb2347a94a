/*
 * Applies the stored ambient colour to RenderSettings on Awake; Reset fills it from the scene's
 * current setting.
 */
using UnityEngine;

public class RenderSettingsScript : MonoBehaviour {
	
	public Color ambientLight;

	void Reset () {
		ambientLight = RenderSettings.ambientLight;
	}
	
	void Awake () {
		
		RenderSettings.ambientLight = ambientLight;
	}
	
}
