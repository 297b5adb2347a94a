/*
 * Sets up the in-game menu's buttons, stats texts and medal icons for the current level, and later
 * shows or hides the buttons on request. Start reads the level number from the root scene's level
 * name. When there is no next level to go to, it hides the last button and lowers
 * numButtonsToEnable so EnableMenu skips that button, while DisableMenu still moves every button.
 * SetStats uses the TextMesh references that Start caches, so it must not run before Start.
 */
using UnityEngine;

public class IngameMenuController : MonoBehaviour
{
    public GameObject[] ButtonsInsideMenu;
    public GameObject statsTime;
    public GameObject statsJumps;
    public GameObject statsFlips;

    public GameObject medalTime;
    public GameObject medalJumps;
    public GameObject medalFlips;
    
    private TextMesh statsTextTime;
    private TextMesh statsTextJumps;
    private TextMesh statsTextFlips;

    /// <summary>
    /// Button count EnableMenu walks from the start of ButtonsInsideMenu; one less than the array
    /// length when the next-level button is hidden.
    /// </summary>
    private int numButtonsToEnable;

    /// <summary>
    /// Despite their names, these two values are written to each button's local z, not y:
    /// EnableMenu uses the first and DisableMenu the second.
    /// </summary>
    private float buttonsEnabledPosY = -4.044116f;
    private float buttonsDisabledPosY = 1.489f;

    void Start ()
    {
        statsTextTime = (TextMesh) statsTime.GetComponent ("TextMesh");
        statsTextJumps = (TextMesh) statsJumps.GetComponent ("TextMesh");
        statsTextFlips = (TextMesh) statsFlips.GetComponent ("TextMesh");
        
        GameObject rootScene = GameObject.Find ("rootScene");
        RootSceneScript rootSceneScript = (RootSceneScript)rootScene.GetComponent (typeof(RootSceneScript));

        string levelName = rootSceneScript.GetLevelName ();
        int levelNum = 0;
        // A six-character level name ends in a two-digit number and any other name in one digit. A
        // six-character name ending in 12 gives 12, and a five-character name ending in 7 gives 7.
        // A tail that is not numeric makes int.Parse throw.
        if (levelName.Length == 6) {
            levelNum = int.Parse (levelName.Substring (levelName.Length - 2, 2));
        } else {
            levelNum = int.Parse (levelName.Substring (levelName.Length - 1, 1));
        }
        // The next level counts as locked when its number is above the saved completion value for
        // this world. At level 3 with a saved value of 3, levelToLoad is 4, and 4 > 3 hides the
        // button.
        int levelToLoad = levelNum + 1;

        //Either we are on the last secret level, or the next level is locked
        if ((levelNum == 8  && levelName.Substring(0,4) != "free") || 
            levelToLoad > PersistentData.GetLevelCompleted(rootSceneScript.GetCurrentWorldNum())) {
            GameObject nextLevelButton = ButtonsInsideMenu [ButtonsInsideMenu.Length - 1];
            
            //Also hide the corresponding gameobject behind the menu (we assume here the nextLevelButton is the last one in the menu list)
            nextLevelButton.renderer.enabled = false;
            nextLevelButton.collider.isTrigger = true;
            
            numButtonsToEnable = ButtonsInsideMenu.Length - 1;
        } else {
            numButtonsToEnable = ButtonsInsideMenu.Length;
        }
    }

	/// <summary>
	/// Only ever turns medal renderers on; a false argument leaves that medal as it was rather than
	/// hiding it.
	/// </summary>
	public void ShowEarnedMedals(bool hasTimeMedal, bool hasJumpsMedal, bool hasFlipsMedal) {
		if (hasTimeMedal) {
			medalTime.renderer.enabled = true;
		}
		if (hasJumpsMedal) {
			medalJumps.renderer.enabled = true;
		}
		if (hasFlipsMedal) {
			medalFlips.renderer.enabled = true;
		}
	}

	public void SetStats (string statTime, string statJumps, string statFlips) {
		statsTextTime.text = statTime;
		statsTextJumps.text = statJumps;
		statsTextFlips.text = statFlips;
	}
	
	public void EnableMenu ()
    {
        for (int i = 0; i < numButtonsToEnable; i++)
        {
            ClickableButton clickableButtonScript = (ClickableButton)ButtonsInsideMenu[i].GetComponent("ClickableButton");
            clickableButtonScript.Enable();
            ButtonsInsideMenu[i].transform.localPosition = new Vector3(ButtonsInsideMenu[i].transform.localPosition.x,
                                                                        ButtonsInsideMenu[i].transform.localPosition.y,
                                                                        buttonsEnabledPosY);
        }
    }

    public void DisableMenu ()
    {
        foreach (GameObject button in ButtonsInsideMenu)
        {
            ClickableButton clickableButtonComponent = (ClickableButton)button.GetComponent("ClickableButton");
            clickableButtonComponent.Disable();
            button.transform.localPosition = new Vector3(button.transform.localPosition.x,
                                                         button.transform.localPosition.y,
                                                         buttonsDisabledPosY);
        }
    }
}
