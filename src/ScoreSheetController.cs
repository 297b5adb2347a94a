using UnityEngine;

public class ScoreSheetController : MonoBehaviour {
	
	//Innehåller alla pos och liknande för samtliga nivåer.
	public TextAsset scoreSheet;
	
	//delat upp på rader i textdokumentet
	private string[] sheetRows;
	
	public void Start(){
		
		if(!scoreSheet){
			Debug.LogError("Score sheet is missing on gameobject in rootScene!");
		}
		
		
		//dela upp dokumentet i rader
		sheetRows = scoreSheet.text.Split('\n');
		
	}
	
	//hämta world1_5 t.ex eller free
	//returnerar raden med datan för banan
	public string[] GetLevelScoreSheet(string level){
		
		// Only the last 3 characters are matched, e.g. "world1_5" becomes "1_5".
		level = level.Substring(level.Length-3,3);
		
		// vad är raden med data för banan
		for(int i = 0;i < sheetRows.Length-1; i++){
			
			string[] scoreRow = sheetRows[i].Split(';');
			
			if(scoreRow[0] == level){
				
				return scoreRow;
				
			}
			
		}
		
		// Null when no row matches; callers must check.
		return null;
	}
		
	
}
