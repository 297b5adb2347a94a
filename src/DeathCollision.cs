using UnityEngine;

/// <summary>
/// Kills the player through GameEngine.Death when anything enters this trigger, unless the level
/// has already been completed.
/// </summary>
public class DeathCollision : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		GameObject gameEngine = GameObject.Find("gameEngine");
		GameEngine gameScript = gameEngine.GetComponent<GameEngine>(); 
		if (gameScript.LevelCompleted() == false) {
			gameScript.Death();
		}
	}
}
