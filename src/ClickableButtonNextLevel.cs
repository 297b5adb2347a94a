using UnityEngine;

/// <summary>
/// Loads the level that the GameEngine has chosen as next. For free and level names, it first
/// stores that level's number as the last selected level.
/// </summary>
public class ClickableButtonNextLevel : ClickableButton
{
	public override void DoSelectAction() {
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootScript = rootScene.GetComponent<RootSceneScript>();
		
		GameObject gameEngine = GameObject.Find("gameEngine");
		GameEngine gameScript = gameEngine.GetComponent<GameEngine>();	
		string nextLevel = gameScript.NextLevel();
		
		// Other targets, such as the main menu, are loaded without touching the stored selection.
		if ((nextLevel.StartsWith("free")) || (nextLevel.StartsWith("level"))) {
			int nextLevelNumber;
			// A length of six, which is free plus two digits, means a two-digit number, e.g.
			// free12 gives 12. Any other length uses the last character, so level2_4 gives 4 and
			// free5 gives 5.
			if (nextLevel.Length == string.Concat("free","00").Length) {
				nextLevelNumber = int.Parse(nextLevel.Substring(nextLevel.Length - 2,2));
			} else {
				nextLevelNumber = int.Parse(nextLevel.Substring(nextLevel.Length - 1, 1));
			}
			
			PersistentData.SetLastSelectedLevel(nextLevelNumber);
		}
		
		rootScript.LoadNewLevel(nextLevel, true);
	}
}
