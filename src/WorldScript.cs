/*
 * On Awake, passes this object's initial unlocked level count to the root scene, then sets the
 * current world number and records the initial levels completed, taking the world number from the
 * object's name.
 */
using UnityEngine;

public class WorldScript : MonoBehaviour 
{
	public int initialUnlockedLevels;
	
	// Use this for initialization
	void Awake () 
	{
		GameObject rootScene = GameObject.Find("rootScene");
		RootSceneScript rootSceneScript = rootScene.GetComponent<RootSceneScript>();
		
		rootSceneScript.SetCurWorldInitialUnlockedLevels(initialUnlockedLevels);
		
		
		if( name == "mainMenu" )
		{
			rootSceneScript.SetCurrentWorldNum( 100 );
			
			PersistentData.SetInitialLevelsCompleted( 100, initialUnlockedLevels );
		}
		else if( name == "demoWorld" )
		{
			rootSceneScript.SetCurrentWorldNum( 1000 );
			
			PersistentData.SetInitialLevelsCompleted( 1000, initialUnlockedLevels );
		}
		else if( name == "buyGameScene" )
		{
			// Leaves the current world number and completed levels unchanged.
			return;
		}
		else
		{
			// Parses only the character at index 5, so world numbers are single digits.
			rootSceneScript.SetCurrentWorldNum( int.Parse(name.Substring( 5, 1 )) );
		
			PersistentData.SetInitialLevelsCompleted( int.Parse(name.Substring( 5, 1 )), initialUnlockedLevels );
		}
	}
}
