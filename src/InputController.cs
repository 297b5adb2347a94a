/*
 * Turns clicks and taps into game actions each frame and handles the Android back key. On desktop
 * platforms only the frame the left mouse button goes down counts. Elsewhere each touch that
 * begins this frame is handled on its own, so two fingers landing together trigger two actions. A
 * press first goes to Click, which selects any ClickableObject under the pointer. If nothing is
 * selected and the game is not paused, the registered sphere jumps, or, with none registered, an
 * object named iceCubeGenerator spawns an ice cube at the pressed point.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class InputController : MonoBehaviour
{
    private const float RayLength = 1000f;

    private Vector2 downPos;
    private SphereController sphereController;
    private RootSceneScript rootScript;
    private int screenshot = 0;

	void Start() 
    {
        GameObject rootScene = GameObject.Find("rootScene");
        rootScript = (RootSceneScript)rootScene.GetComponent(typeof(RootSceneScript));
        // Resets the time scale so a scene entered while paused starts running;
        // PauseGameController.IsGamePaused reads this same value.
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Until this is called sphereController stays null, and presses that miss every clickable
    /// object create ice cubes instead of making anything jump.
    /// </summary>
    public void RegisterCube(SphereController sc) 
    {
        sphereController = sc;
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                downPos = Input.mousePosition;
                if (Click(downPos))
                {
                }
                else
                {
                    if (!PauseGameController.IsGamePaused()) 
                    {
                        if (sphereController != null) 
                        {
                            sphereController.Jump();
                        } 
                        else 
                        {
    	    				GameObject iceCubeGenerator = GameObject.Find("iceCubeGenerator");
	    	    			if (iceCubeGenerator != null) {
    		    				IceCubeGenerator ice = (IceCubeGenerator)iceCubeGenerator.GetComponent(typeof(IceCubeGenerator));
	    	    				// The Vector2 press position becomes a Vector3 with z of 0 before
	    	    				// ScreenToWorldPoint converts it.
	    	    				ice.GenerateIceCube(Camera.main.ScreenToWorldPoint(downPos));
    		    			}
                        }
                    }
                }
            }
        }
        else
        {
            foreach (var touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    downPos = touch.position;

                    if (Click(downPos))
                    {
                    }
                    else
                    {
                        if (!PauseGameController.IsGamePaused()) 
                        {
                            if (sphereController != null) 
                            {
                                sphereController.Jump();
                            } 
                            else 
                            {
        	    				GameObject iceCubeGenerator = GameObject.Find("iceCubeGenerator");
    	    	    			if (iceCubeGenerator != null) {
        		    				IceCubeGenerator ice = (IceCubeGenerator)iceCubeGenerator.GetComponent(typeof(IceCubeGenerator));
    	    	    				ice.GenerateIceCube(Camera.main.ScreenToWorldPoint(downPos));
        		    			}
                            }
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    continue;	//ignore it
                 }
                else if (touch.phase == TouchPhase.Ended)
                {
                }
            }
        }

        // Key ESC is pressed on Android --> we load up the previous world/mainmenu
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            // GetKey is true on every frame the key is held, not just the first. For mainMenu the
            // quit call runs and the second test fails because the first five characters are not
            // world. Names starting with world load the main menu, and other names do nothing.
            string levelName = rootScript.GetLevelName();

            if (levelName == "mainMenu")
            {
                Application.Quit();
            }
            if (levelName.Substring(0, 5) == "world")
            {
                rootScript.LoadNewLevel("mainMenu", true);
            }
            return;
        }
    }

    private bool Click(Vector2 position)
    {
        // Casts at most RayLength units from the main camera. The result is true only when the hit
        // object carries a ClickableObject, whose Select is then called. That true is what stops
        // the press from also becoming a jump or an ice cube.
        Ray ray = Camera.main.ScreenPointToRay(position);
        RaycastHit hit;
        bool result = false;
        if (Physics.Raycast(ray, out hit, RayLength))
        {
            GameObject obj = hit.collider.gameObject;

            if (obj != null)
            {
                ClickableObject pressObject = obj.GetComponent<ClickableObject>();
                if (pressObject != null)
                {
                    pressObject.Select();
                    result = true;
                }
            }
        }
        return result;
    }
}
