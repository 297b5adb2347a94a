using UnityEngine;

/// <summary>
/// Plays the click sound and opens a different page in the system browser, using the same scheme as
/// the buy button. The address joins the base, the page name and a per-platform suffix.
/// </summary>
public class ClickableGotoURL : ClickableObject {

	/// <summary>
	/// This value is concatenated into each suffix constant at compile time, so changing it updates
	/// all three platform strings.
	/// </summary>
	public const string VERSION = "1.0";
	
	private const string cNeonZoneURL = "http://www.studio.example/neonzone/?page=";
	private const string cGoToURL = "More";
	private const string cPlatformOtherURL = "&platform=other&version=" + VERSION;
	private const string cPlatformAndroidURL = "&platform=android&version=" + VERSION;
	private const string cPlatformiOSURL = "&platform=ios&version=" + VERSION;
	
	public override void Select() {			
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();  
		if (soundPlayer == null) {
			Debug.LogError("No sound manager found...");
		}
		soundPlayer.PlayButtonClickSound();
		
		// The iPhone and Android players each get their own suffix; every other runtime platform
		// falls to the last branch.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL(cNeonZoneURL + cGoToURL + cPlatformiOSURL);
		} else if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL(cNeonZoneURL + cGoToURL + cPlatformAndroidURL);
		} else {
			Application.OpenURL(cNeonZoneURL + cGoToURL + cPlatformOtherURL);
		}
	}
}
