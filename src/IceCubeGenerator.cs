/*
 * Spawns one ice cube from a prefab at a given point and then removes itself. Start gives the
 * object a fixed name. GenerateIceCube places the cube at the point's x and y with z fixed at -24,
 * parents it to this object's parent and destroys the generator.
 */
using UnityEngine;

public class IceCubeGenerator : MonoBehaviour
{
	public GameObject iceCubePrefab;
	
	bool iceCubeGenerated = false;
	
	void Start() {
		name = "iceCubeGenerator";
	}
	
	public void GenerateIceCube(Vector3 worldPos) {
		// Points at or below y = -26 are ignored, as are any calls after a cube has been
		// generated.
		if ((worldPos.y > -26.0f) && (iceCubeGenerated == false)) {
			GameObject iceCubeObject = Instantiate(iceCubePrefab) as GameObject;
			iceCubeObject.transform.position = new Vector3(worldPos.x, worldPos.y, -24.0f);	
			iceCubeObject.transform.parent = transform.parent;
			iceCubeObject.name = "iceCube";
			
			// Destroy takes effect after the current frame, so the flag set below is what stops
			// calls made in the meantime from producing a second cube.
			Destroy(gameObject);
			
			iceCubeGenerated = true;
		}
	}
}
