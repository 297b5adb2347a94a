/*
 * Drives one level button on the level-select screen. Start derives the level's zero-based number
 * from the object's name and displays that number plus one. It then compares the number with the
 * saved completion value for the current world to pick a locked, unlocked or completed look, and
 * it highlights the last selected level and shows medals already earned. Select acts only on
 * unlocked buttons: it moves the highlight to this button, loads the level named after the object,
 * plays a click sound and saves this level as the last selected.
 */
using UnityEngine;
using System.Linq;

public class LevelSelectScript : ClickableObject
{
    public Texture levelLocked;
    public Texture levelUnlocked;
    public Texture levelCompleted;
    public GameObject levelNumber;
    public Material textLocked;

    private bool unlocked;
    
    /// <summary>
    /// Uses the same rule as the in-game menu: a six-character name yields its last two characters
    /// as the number, and any other name its last character. A five-character name ending in 4
    /// gives 4.
    /// </summary>
    private int GetLevelNumber ()
    {
        int levelNum = 0;
        if (name.Length == 6) {
            levelNum = int.Parse (name.Substring (name.Length - 2, 2));
        } else {
            levelNum = int.Parse (name.Substring (name.Length - 1, 1));
        }
        
        return levelNum;
    }

    void Start ()
    {
        // Retrieve level number from name
        int levelNum = GetLevelNumber();

        GameObject rootScene = GameObject.Find ("rootScene");
        RootSceneScript rootSceneScript = (RootSceneScript)rootScene.GetComponent (typeof(RootSceneScript));

        TextMesh number = (TextMesh) levelNumber.GetComponent ("TextMesh");
        // Stored numbers start at 0, so level 0 is labelled 1.
        number.text = string.Empty + (levelNum + 1);

            // A level is open when its number is at most the saved value. With a saved value of 2,
            // levels 0, 1 and 2 are unlocked and 3 is locked.
            if (levelNum <= PersistentData.GetLevelCompleted(rootSceneScript.GetCurrentWorldNum()))
            {
                // We strobe level if it's the last accessed one (PlayerPrefs data)
                if (PersistentData.IsLastSelectedLevel(levelNum))
                {
                    // The highlight must be the button's first child; Select uses the same child.
                    Transform hilite = transform.GetChild (0);
                    hilite.renderer.enabled = true;
                    hilite.animation.Play();
                }
                
                unlocked = true;
                if (PersistentData.CurrentLevelHasBeenCompleted (name))
                {
                    // Flip if we have the medals already
                    if (PersistentData.GetHasJumpsMedal (name)) {
                        // These medal children must exist under exactly these names, or Find
                        // returns null and the next line throws.
                        Transform medalJumps = transform.Find ("medal2_jumps");
                        medalJumps.renderer.enabled = true;
                    }
                    if (PersistentData.GetHasRotateMedal (name)) {
                        Transform medalFlips = transform.Find ("medal3_rotations");
                        medalFlips.renderer.enabled = true;
                    }
                    if (PersistentData.GetHasTimeMedal (name)) {
                        Transform medalTime = transform.Find ("medal1_speed");
                        medalTime.renderer.enabled = true;
                    }
                    
                    renderer.material.mainTexture = levelCompleted;
                }
                else
                {
                    renderer.material.mainTexture = levelUnlocked;
                }
            }
            else
            {
                renderer.material.mainTexture = levelLocked;
                
                MeshRenderer numberMesh = levelNumber.GetComponent<MeshRenderer> ();
                numberMesh.material = textLocked;
            }
    }
    
    public override void Select ()
    {
        // Locked buttons ignore the press, but InputController.Click still reports it as handled,
        // so no jump or ice cube follows.
        if (unlocked)
        {
	        GameObject rootScene = GameObject.Find ("rootScene");
	        if (rootScene != null)
	        {
		        RootSceneScript rootScript = (RootSceneScript)rootScene.GetComponent (typeof(RootSceneScript));
		        if (rootScript != null)
		        {
                    // Reset hilites if any are enabled
                    GameObject[] hilites = GameObject.FindGameObjectsWithTag ("hilite");
                    foreach (GameObject hilite in hilites)
                    {
                        hilite.renderer.enabled = false;
                        hilite.animation.Stop();
                    }
                    
                    // Hilite this level's button
                    Transform ownHilite = transform.GetChild (0);
                    ownHilite.renderer.enabled = true;
                    ownHilite.animation.Play();

			        // The level loaded is the object's own name, the same string the number was
			        // parsed from.
			        rootScript.LoadNewLevel(name, true);
			        
			        GameObject sound = GameObject.Find("soundManager");
			        SoundPlayer soundPlayer = (SoundPlayer) sound.GetComponent(typeof(SoundPlayer));
			        if (soundPlayer == null) 
			        {
			            Debug.LogError("No sound manager found...");
			        }
			        else
			        {
			            soundPlayer.PlayButtonClickSound();
			        }
			        PersistentData.SetLastSelectedLevel (GetLevelNumber ());
			    }
			    else
			    {
			        Debug.LogError("RootSceneScript not found!");
			    }
			}
			else
			{
			    Debug.LogError("rootScene not found!");
			}
		}
    }
}
