using UnityEngine;

public class WorldSelectScript : ClickableObject 
{
	public Material textLocked;
	public GameObject levelNumber;
	public GameObject particlesPrefab;
	
	private bool unlocked = false;
	
	/////////////////////////
	// Private functions
	/////////////////////////
	void PlayParticles()
	{
		GameObject particles = (GameObject)Instantiate( particlesPrefab );

		particles.transform.parent = transform;
		particles.transform.localPosition = new Vector3( 0.0f, 1.0f, 0.0f );
	}
	
	//
	void PlaySound()
	{
		GameObject soundManager = GameObject.Find("soundManager");
		SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
 
		soundPlayer.PlayWorldUnlockedSound();
	}
	
	
	/////////////////////////
	// MonoBehaviour functions
	/////////////////////////
	// Use this for initialization
	void Start () 
	{
		// The world number is the last character of the object name, so only worlds 0 to 9 can be
		// told apart.
		int thisWorldNum = int.Parse(name.Substring( name.Length - 1, 1 ));
		
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootSceneScript = rootScene.GetComponent<RootSceneScript>();
		
		// A world counts as unlocked when its number is not above the count of levels completed in
		// the current world.
		if( thisWorldNum <= PersistentData.GetLevelCompleted( rootSceneScript.GetCurrentWorldNum() ) )
		{
			unlocked = true;
			
			if( PersistentData.GetNewlyUnlockedWorld() == thisWorldNum )
			{
				Animation worldAnimation = gameObject.animation;
				worldAnimation.Play();
				
				// Resetting to -1 makes the unlock animation play once; on later loads the else
				// branch sets the final colours directly.
				PersistentData.SetNewlyUnlockedWorld(-1);
			}
			else
			{
				renderer.materials[0].color = new Color( 1, 1, 1, 1 );
				// The second material is made fully transparent, so only the first shows once the
				// world is unlocked.
				renderer.materials[1].color = new Color( 1, 1, 1, 0 );
			}
			
			// show the level 7 text if we've unlocked level 7
			if( thisWorldNum == 7 )
			{
				GameObject levelTile = GameObject.Find("world7Text");
				levelTile.renderer.enabled = true;
			}
			
			// show the hilite if this is the last world selected
			if( PersistentData.GetLastSelectedWorld() == name )
			{
				// The hilite must be the first child of this object, both here and in Select.
				Transform hilite = transform.GetChild( 0 );
				
				hilite.renderer.enabled = true;
				hilite.animation.Play();
			}
		}		
		else
		{
			MeshRenderer levelNumberRenderer = levelNumber.GetComponent<MeshRenderer>();
			levelNumberRenderer.material = textLocked;	
		}
	}
	
	// Triggered when this object is selected via a mouse click or a touch
	// Should notify RootSceneScript to load up the scene based on the name of this object
	//
	// Override from ClickableObject
	public override void Select()
	{
		if( unlocked == true )
		{
			GameObject rootScene = GameObject.Find("rootScene");
			
			if (rootScene != null )
			{
				RootSceneScript sceneScript = rootScene.GetComponent( typeof(RootSceneScript) ) as RootSceneScript;
				if (sceneScript != null )
				{
					// hide all the other hilites
					GameObject[] hilites = GameObject.FindGameObjectsWithTag("hilite");
					
					foreach( GameObject hilite in hilites )
					{
						hilite.renderer.enabled = false;
						hilite.animation.Stop();
					}
					
					// show this hilite
					Transform ownHilite = transform.GetChild( 0 );
					
					ownHilite.renderer.enabled = true;
					ownHilite.animation.Play();
					
					sceneScript.LoadNewLevel(name, true);
					
					GameObject soundManager = GameObject.Find("soundManager");
					
					SoundPlayer soundPlayer = soundManager.GetComponent<SoundPlayer>();
					if (soundPlayer == null)
	                    Debug.LogError("No sound manager found...");
					else
	    	            soundPlayer.PlayButtonClickSound();
					
					// The name is stored so that Start can show this hilite again on the next
					// visit.
					PersistentData.SetLastSelectedWorld( name );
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
