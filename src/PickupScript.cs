/*
 * When any collider enters this trigger, tells the GameEngine on the object named "gameEngine" to
 * count one pickup, then destroys the pickup.
 */
using UnityEngine;

public class PickupScript : MonoBehaviour {
	
	


	// Use this for initialization
	void Awake () {
		
	}
	
	void OnTriggerEnter(Collider other) {
		
		GameObject gameEngine = GameObject.Find("gameEngine");
		
		GameEngine gEngine = gameEngine.GetComponent<GameEngine>();
		
		gEngine.AddPickupCollected();
			
		Destroy(gameObject);
		
				
	}
	
}
