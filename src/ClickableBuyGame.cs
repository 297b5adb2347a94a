using UnityEngine;

/// <summary>
/// Plays the click sound and opens an external web page in the system browser. The address is built
/// from a fixed base, a page name and a platform suffix.
/// </summary>
public class ClickableBuyGame : ClickableObject {

	private const string cNeonZoneURL = "http://www.studio.example/neonzone/?page=";
	private const string cGoToURL = "Buy";
	private const string cPlatformOtherURL = "&platform=other&version=1.0";
	private const string cPlatformAndroidURL = "&platform=android&version=1.0";
	private const string cPlatformiOSURL = "&platform=ios&version=1.0";
	
	public override void Select() {	
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		// The suffix is picked from the runtime platform: one for the iPhone player, one for
		// Android, and one for any other platform. Each suffix tags the request with its platform
		// and a version.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL(cNeonZoneURL + cGoToURL + cPlatformiOSURL);
		} else if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL(cNeonZoneURL + cGoToURL + cPlatformAndroidURL);
		} else {
			Application.OpenURL(cNeonZoneURL + cGoToURL + cPlatformOtherURL);
		}
	}
}
