using UnityEngine;

/// <summary>
/// At Awake, fills this object's TextMesh with a purchase message. The wording depends on whether
/// the code runs as an iPhone player or on any other platform.
/// </summary>
public class DemoGameBuyTextCustomDevice : MonoBehaviour
{
	void Awake() {
		TextMesh textMesh = gameObject.GetComponent<TextMesh>();
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			textMesh.text = "If you would like more puzzles,\nchallenges and new worlds you\ncan buy the full version on the\nApp Store.";
		} else {
			textMesh.text = "If you would like more puzzles,\nchallenges and new worlds you\ncan buy the full version in the\nAndroid Market.";
		}
	}
}
