/*
 * Runs the level-complete popup in stages. Callers first fill in the texts, mark which medals show
 * at once or after a delay, and set flags for a special message. Activate then starts a fade whose
 * callback, ShowPopupAndChildren, moves the popup into view, removes the ice cube and in-game
 * menu, and then either shows one congratulation screen with particles and an extra button or goes
 * straight to ActivatePopupElements. ActivatePopupElements reveals the regular contents and sets
 * the state to active, and only in that state does FixedUpdate count down the delayed medals and
 * message, playing a sound and spawning particles as each one appears.
 */
using UnityEngine;

public class LevelCompleteScript : MonoBehaviour
{
    /// <summary>
    /// World position the popup is moved to when ShowPopupAndChildren runs.
    /// </summary>
    private Vector3 finalPosition = new Vector3 (-16.97f, 6.7f, -33f);
    public Texture originalBackgroundTexture;

    public Texture secretWorldUnlockedTextureBG;
    public Texture allLevelsCompletedTextureBG;
    public Texture allStarsAchievedTextureBG;
    public Texture completeAllLevelsTextureBG;

    public Texture secretWorldUnlockedImage;
    public Texture allLevelsCompletedImage;
    public Texture allStarsAchievedImage;
    public Texture completeAllLevelsImage;

    public GameObject congratsMessage;
    public GameObject congratsHeader;
    public GameObject congratsFooter;
    public GameObject congratsImage;

    public GameObject specialButtonToGoToNextScreenPrefab;
    private GameObject specialButtonToGoToNextScreen;

    /// <summary>
    /// Flags set by the Show...Message methods. ShowPopupAndChildren checks them in a fixed
    /// priority order to choose which congratulation screen, if any, comes first.
    /// </summary>
    private bool completeAllLevelsToUnlockSecretWorld;

    private bool secretWorldUnlocked;
    private bool allLevelsCompleted;
    private bool allStarsAchieved;

    public GameObject textTime;
    public GameObject textJumps;
    public GameObject textFlips;
    public GameObject textLevelComplete;

    public GameObject messageTime;
    public GameObject messageJumps;
    public GameObject messageFlips;

    public GameObject textNewWorldUnlocked;

    public GameObject medalTime;
    public GameObject medalJumps;
    public GameObject medalFlips;

	public GameObject particlesPrefab;

    /// <summary>
    /// Set by the ...Delayed and message methods and cleared by FixedUpdate once the matching
    /// countdown runs out, so each delayed item appears only once.
    /// </summary>
    private bool showMedalTimeDelayed;
    private bool showMedalJumpsDelayed;
    private bool showMedalFlipsDelayed;
    private bool showWorldUnlockedDelayed;

    private float initialTime;

    public GameObject[] ButtonsInsidePopup;

	/// <summary>
	/// Running total of delay handed out by this popup, and it is never reset. Each delayed item
	/// therefore starts 2 units after the one requested before it: calling the time, jumps and
	/// flips methods in that order gives countdowns of 2, 4 and 6. The static delay is the step
	/// shared by every instance.
	/// </summary>
	private float delayIncrease = 0;
	private static float delay = 2f;

	private float showTimeMedalDelayedCountDown;
	private float showJumpsMedalDelayedCountDown;
	private float showFlipsMedalDelayedCountDown;
    private float showWorldUnlockedDelayedCountDown;

    /// <summary>
    /// Only active lets FixedUpdate run its countdowns. The four screen states hold the popup on a
    /// congratulation screen until ActivatePopupElements runs, and inactive is the only state in
    /// which Activate does anything.
    /// </summary>
    private enum State { active, inactive, completeAllLevelsToUnlockSecretWorldScreen, secretWorldUnlockedScreen, allLevelsCompletedScreen, allStarsAcievedScreen };
    private State state;
    private SoundPlayer soundPlayer;

    /// <summary>
    /// Medals to show without delay. These are read only in ActivatePopupElements, so they must be
    /// set before it runs.
    /// </summary>
    private bool showTimeMedal;
    private bool showJumpsMedal;
    private bool showFlipsMedal;

    // Use this for initialization
    void Start()
    {
        state = State.inactive;

		GameObject sound = GameObject.Find("soundManager");
		soundPlayer = (SoundPlayer)sound.GetComponent(typeof(SoundPlayer));
    }

    /// <summary>
    /// Writes the number exactly as it is passed in.
    /// </summary>
    public void SetLevelCompleteNumber (int levelNum) {
        TextMesh levelCompleteText = (TextMesh)textLevelComplete.GetComponent ("TextMesh");
        levelCompleteText.text = "Level " + levelNum + " Complete";
    }

    /// <summary>
    /// Appends rather than replaces, so each call adds to whatever text the meshes already hold,
    /// including the output of an earlier call.
    /// </summary>
    public void SetStatistics (string time, string jumps, string flips) {
        TextMesh textTimeText = (TextMesh)textTime.GetComponent ("TextMesh");
        textTimeText.text += time;
        TextMesh textJumpsText = (TextMesh)textJumps.GetComponent ("TextMesh");
        textJumpsText.text += jumps;
        TextMesh textFlipsText = (TextMesh)textFlips.GetComponent ("TextMesh");
        textFlipsText.text += flips;
    }

	public void ShowTimeMedal () {
        showTimeMedal = true;
	}

	public void ShowJumpsMedal () {
		showJumpsMedal = true;
	}

	public void ShowFlipsMedal () {
		showFlipsMedal = true;
	}
	
	/// <summary>
	/// Each countdown is copied from the running total at call time, so the order of the Delayed
	/// and message calls decides the order of appearance, whatever the item is.
	/// </summary>
	public void ShowTimeMedalDelayed () {
        showMedalTimeDelayed = true;
		delayIncrease += delay;
		showTimeMedalDelayedCountDown = delayIncrease;
	}

    public void ShowJumpsMedalDelayed()
    {
        showMedalJumpsDelayed = true;
		delayIncrease += delay;
		showJumpsMedalDelayedCountDown = delayIncrease; 
    }

    public void ShowFlipsMedalDelayed()
    {
        showMedalFlipsDelayed = true;
		delayIncrease += delay;
		showFlipsMedalDelayedCountDown = delayIncrease;
    }

    /// <summary>
    /// Keeps whatever text textNewWorldUnlocked already has and sets no screen flag, so this
    /// message appears only later, inside the regular popup.
    /// </summary>
    public void ShowNewWorldUnlockedMessage()
    {
        showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
    }

    /// <summary>
    /// All the message methods share textNewWorldUnlocked and one countdown. A later call replaces
    /// both the text and the delay of an earlier one, though the flag set by each call remains.
    /// </summary>
    public void ShowSecretWorldUnlockedMessage()
    {
        TextMesh messageNewWorldText = (TextMesh)textNewWorldUnlocked.GetComponent("TextMesh");
        messageNewWorldText.text = "Secret world unlocked!";

        showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
        
        secretWorldUnlocked = true;
    }

    public void ShowAllStarsAchievedMessage()
    {
        TextMesh messageNewWorldText = (TextMesh)textNewWorldUnlocked.GetComponent("TextMesh");
        messageNewWorldText.text = "All stars earned!";

        showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
        
        allStarsAchieved = true;
    }

    public void ShowAllLevelsCompletedMessage()
    {
        TextMesh messageNewWorldText = (TextMesh)textNewWorldUnlocked.GetComponent("TextMesh");
        messageNewWorldText.text = "All levels completed!";

        showWorldUnlockedDelayed = true;
		delayIncrease += delay;
		showWorldUnlockedDelayedCountDown = delayIncrease;
        
        allLevelsCompleted = true;
    }

    public void ShowCompleteAllLevelsToUnlockSecretWorldMessage()
    {
        TextMesh messageNewWorldText = (TextMesh)textNewWorldUnlocked.GetComponent("TextMesh");
        messageNewWorldText.text = "Complete all the levels to\nunlock the secret world!";

        showWorldUnlockedDelayed = true;
        delayIncrease += delay;
        showWorldUnlockedDelayedCountDown = delayIncrease;

        completeAllLevelsToUnlockSecretWorld = true;
    }

    /// <summary>
    /// Removes the congratulation objects (in the plain path they were never shown), puts back the
    /// normal background and reveals the regular popup contents. Each popup button must have at
    /// least one child, whose renderer is turned on along with the button's. Setting state to
    /// active last is what starts the delayed countdowns in FixedUpdate.
    /// </summary>
    public void ActivatePopupElements () {
        Destroy(congratsFooter);
        Destroy(congratsHeader);
        Destroy(congratsImage);
        Destroy(congratsMessage);
        if (specialButtonToGoToNextScreen != null) {
            Destroy(specialButtonToGoToNextScreen);
        }

        renderer.material.mainTexture = originalBackgroundTexture;
        
        foreach (GameObject button in ButtonsInsidePopup)
        {
            button.renderer.enabled = true;
            button.transform.GetChild(0).renderer.enabled = true;
		    ClickableButton clickableButtonScript = (ClickableButton)button.GetComponent("ClickableButton");
		    clickableButtonScript.Enable();
        }

        messageTime.renderer.enabled = true;
        messageJumps.renderer.enabled = true;
        messageFlips.renderer.enabled = true;
        textTime.renderer.enabled = true;
        textJumps.renderer.enabled = true;
        textFlips.renderer.enabled = true;

        textLevelComplete.renderer.enabled = true;

        if (showTimeMedal) {
            medalTime.renderer.enabled = true;
        }
        if (showJumpsMedal) {
            medalJumps.renderer.enabled = true;
        }
        if (showFlipsMedal) {
            medalFlips.renderer.enabled = true;
        }

        state = State.active;
    }

	//Second staged of the popup show up: we shot the children once the parent is shown
	private void ShowPopupAndChildren() {
		transform.position = finalPosition;

        GameObject iceCube = GameObject.Find("iceCube");
        Destroy(iceCube);
        GameObject inGameMenu = GameObject.Find("ingameMenu");
        Destroy(inGameMenu);

        // When several flags are set, the first matching branch wins, in this order: complete all
        // levels, secret world, all levels, all stars. The chosen state is not active, so delayed
        // medals and the message wait until ActivatePopupElements is called.
        if (completeAllLevelsToUnlockSecretWorld || secretWorldUnlocked || allLevelsCompleted || allStarsAchieved) 
        {
            if (completeAllLevelsToUnlockSecretWorld) 
            {
                state = State.completeAllLevelsToUnlockSecretWorldScreen;
    
                renderer.material.mainTexture = completeAllLevelsTextureBG;
                
                TextMesh congratsFooterText = congratsFooter.GetComponent<TextMesh>();
                congratsFooterText.text = "Complete all levels to unlock\nthe secret world";
                congratsFooter.transform.localPosition = new Vector3(3.18f, 0.3f, 2.6f);
                
                congratsHeader.GetComponent<TextMesh>().text = "YOU COMPLETED\nTHE LAST WORLD";
                congratsHeader.transform.localPosition = new Vector3(3.29f, 0.3f, 0.82f);
                
                congratsImage.renderer.material.mainTexture = completeAllLevelsImage;
                congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -1.23f);
                congratsImage.transform.localScale = new Vector3(0.3658537f, 1, 0.2929688f);
            }
            else if (secretWorldUnlocked)
            {
                state = State.secretWorldUnlockedScreen;
    
                renderer.material.mainTexture = secretWorldUnlockedTextureBG;
                
                TextMesh congratsFooterText = congratsFooter.GetComponent<TextMesh>();
                congratsFooterText.text = "You have unlocked the secret world";
                congratsFooter.transform.localPosition = new Vector3(3.2f, 0.3f, -2.92f);
                
                congratsHeader.GetComponent<TextMesh>().text = "UNUNOCTIUM";
                congratsHeader.transform.localPosition = new Vector3(2.58f, 0.3f, 1.36f);
                
                congratsImage.renderer.material.mainTexture = secretWorldUnlockedImage;
                congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.47f);
                congratsImage.transform.localScale = new Vector3(0.6048781f,1,0.484375f);
            }
            else if (allLevelsCompleted)
            {
                state = State.allLevelsCompletedScreen;
    
                renderer.material.mainTexture = allLevelsCompletedTextureBG;
                
                TextMesh congratsFooterText = congratsFooter.GetComponent<TextMesh>();
                congratsFooterText.text = "Collect all the rewards\nto complete the game";
                congratsFooter.transform.localPosition = new Vector3(2.17f, 0.3f, 2.69f);
                
                congratsHeader.GetComponent<TextMesh>().text = "ALL LEVELS\nCOMPLETE";
                congratsHeader.transform.localPosition = new Vector3(2.21f, 0.3f, 1.2f);
                
                congratsImage.renderer.material.mainTexture = allLevelsCompletedImage;
                congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.935f);
                congratsImage.transform.localScale = new Vector3(0.3658537f, 1, 0.2929688f);
            }
            else if (allStarsAchieved)
            {
                state = State.allStarsAcievedScreen;
    
                renderer.material.mainTexture = allStarsAchievedTextureBG;
                
                TextMesh congratsFooterText = congratsFooter.GetComponent<TextMesh>();
                congratsFooterText.text = "You have earned all the rewards!";
                congratsFooter.transform.localPosition = new Vector3(2.9f, 0.3f, -2.92f);
                
                congratsHeader.GetComponent<TextMesh>().text = "GAME COMPLETE";
                congratsHeader.transform.localPosition = new Vector3(3.25f, 0.3f, 1.36f);
                
                congratsImage.renderer.material.mainTexture = allStarsAchievedImage;
                congratsImage.transform.localPosition = new Vector3(-0.1f, 0.3f, -0.72f);
                congratsImage.transform.localScale = new Vector3(0.6048781f,1,0.484375f);
            }
            congratsFooter.renderer.enabled = true;
            congratsHeader.renderer.enabled = true;
            congratsImage.renderer.enabled = true;
            congratsMessage.renderer.enabled = true;

			//Particle system
			GameObject particles;

			// Six particle effects spread along the congratulation message at local x from 7 to 57
			// in steps of 10. Each is parented before its local position is set, so the position
			// is relative to the message.
			particles = (GameObject) Instantiate (particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3 (7, -3, -1);

			particles = (GameObject) Instantiate (particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3 (17, -3, -1);

			particles = (GameObject) Instantiate (particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3 (27, -3, -1);

			particles = (GameObject) Instantiate (particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3 (37, -3, -1);

			particles = (GameObject) Instantiate (particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3 (47, -3, -1);

			particles = (GameObject) Instantiate (particlesPrefab);
			particles.transform.parent = congratsMessage.transform;
			particles.transform.localPosition = new Vector3 (57, -3, -1);

            soundPlayer.PlayCongratsPopupSound();
            // Parented to the popup so it moves with it; ActivatePopupElements destroys it if it
            // still exists.
            specialButtonToGoToNextScreen = (GameObject) Instantiate (specialButtonToGoToNextScreenPrefab);
            specialButtonToGoToNextScreen.transform.parent = transform;
        }
        else 
        {
			// With no special message, the regular contents appear at once.
			ActivatePopupElements ();
		}
    }

    // Update is called once per physics update
    void FixedUpdate()
    {
        if (state == State.active) 
        {
            if (showMedalTimeDelayed) 
            {
				// Each physics step removes a fixed 0.05 rather than the elapsed time. A countdown
				// of 2 therefore lasts 40 steps, which is 0.8 seconds at Unity's default
				// 0.02-second fixed step. While Time.timeScale is 0, FixedUpdate stops and the
				// countdown freezes.
				showTimeMedalDelayedCountDown -= 0.05f;
				if (showTimeMedalDelayedCountDown <= 0.0f) {
                	medalTime.renderer.enabled = true;
                	showMedalTimeDelayed = false;

                	// The index passed to the sound player is 0 for time, 1 for jumps, 2 for flips
                	// and 3 for the message.
                	soundPlayer.PlayNewStarEarnedSound(0);

					GameObject particles;

					particles = (GameObject) Instantiate (particlesPrefab);
					particles.transform.parent = medalTime.transform;
					particles.transform.localPosition = new Vector3 (0, 1, 0);
				}
            }
            if (showMedalJumpsDelayed) 
            {
				showJumpsMedalDelayedCountDown -= 0.05f;
				if (showJumpsMedalDelayedCountDown <= 0.0f) {
                	medalJumps.renderer.enabled = true;
                	showMedalJumpsDelayed = false;

                	soundPlayer.PlayNewStarEarnedSound(1);

					GameObject particles;

					particles = (GameObject) Instantiate (particlesPrefab);
					particles.transform.parent = medalJumps.transform;
					particles.transform.localPosition = new Vector3 (0, 1, 0);
				}
            }
            if (showMedalFlipsDelayed) 
            {
				showFlipsMedalDelayedCountDown -= 0.05f;
				if (showFlipsMedalDelayedCountDown <= 0.0f) {
                	medalFlips.renderer.enabled = true;
                	showMedalFlipsDelayed = false;

                	soundPlayer.PlayNewStarEarnedSound(2);

					GameObject particles;

					particles = (GameObject) Instantiate (particlesPrefab);
					particles.transform.parent = medalFlips.transform;
					particles.transform.localPosition = new Vector3 (0, 1, 0);
				}
            }
            if (showWorldUnlockedDelayed) 
            {
				showWorldUnlockedDelayedCountDown -= 0.05f;
				if (showWorldUnlockedDelayedCountDown <= 0.0f) {
                	textNewWorldUnlocked.renderer.enabled = true;
                	showWorldUnlockedDelayed = false;

                	soundPlayer.PlayNewStarEarnedSound(3);

					GameObject particles;

					// Three particle effects at local x 7.5, 17.5 and 27.5 across the message
					// text.
					particles = (GameObject) Instantiate (particlesPrefab);
					particles.transform.parent = textNewWorldUnlocked.transform;
					particles.transform.localPosition = new Vector3 (17.5f, -2, -1);

					particles = (GameObject) Instantiate (particlesPrefab);
					particles.transform.parent = textNewWorldUnlocked.transform;
					particles.transform.localPosition = new Vector3 (7.5f, -2, -1);

					particles = (GameObject) Instantiate (particlesPrefab);
					particles.transform.parent = textNewWorldUnlocked.transform;
					particles.transform.localPosition = new Vector3 (27.5f, -2, -1);
				}
            }
        }
    }

    /// <summary>
    /// Hands ShowPopupAndChildren to the fade controller as its callback, so the popup changes
    /// happen there rather than here. The state changes only inside that callback.
    /// </summary>
    public void Activate()
    {
        if (state == State.inactive) {

        	GameObject rootScene = GameObject.Find ("rootScene");
	        RootSceneScript rootSceneScript = (RootSceneScript)rootScene.GetComponent (typeof(RootSceneScript));
            FadeController fadeScript = rootSceneScript.GiveMeTheFadeController();
            fadeScript.FadeInOut(ShowPopupAndChildren);
        }
    }
}
