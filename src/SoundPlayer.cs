/*
 * Plays one-shot effects on this object's AudioSource. Pickup sounds follow a shuffled order of
 * all PickupSounds indices, so each clip plays once before any repeats, and a fresh shuffle starts
 * after the last one.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {
	
	
	public AudioClip[] PickupSounds;
	public AudioClip PickupSoundLevelComplete;
	public AudioClip	HeroDie;
	public AudioClip	HeroSpawn;	
	public AudioClip	Jump;
	public AudioClip ButtonClick;
	public AudioClip WorldUnlockedOnMainMenu;
	public AudioClip[] NewStarEarned;
	public AudioClip CongratsPopupSound;
	
	private int[] pickupSoundSequence;
	private int pickupSoundIndex = 0;
	
	// Use this for initialization
	
	void Start(){
		GenerateRandomSequence();
	}
	
	public void PlayButtonClickSound(){
		audio.PlayOneShot(ButtonClick);	
	}
	
	public void PlayPickupSoundLevelComplete(){
		audio.PlayOneShot(PickupSoundLevelComplete);
	}
	
	public void PlayHeroDieSound(){		
		audio.PlayOneShot(HeroDie);
	}
	
	public void PlayHeroSpawnSound(){		
		audio.PlayOneShot(HeroSpawn);
	}
	
	public void PlayJumpSound(){
		audio.PlayOneShot(Jump);
	}
	
	public void PlayWorldUnlockedSound(){
		audio.PlayOneShot(WorldUnlockedOnMainMenu);
	}
	
	public void PlayNewStarEarnedSound(int index){
		Debug.Log("PlayNewStarEarnedSound(" + index + ")");
		// index must be within NewStarEarned, or the lookup throws.
		audio.PlayOneShot(NewStarEarned[index]);
		
	}
	
	public void PlayCongratsPopupSound(){
		audio.PlayOneShot(CongratsPopupSound);
	}
	
	public void PlayNewPickupSound(){
		// Spela nästa pickupjudligt!
		int sound = pickupSoundSequence[pickupSoundIndex];
	
		audio.PlayOneShot(PickupSounds[ sound ]);
		
		pickupSoundIndex++;
		
		// After the last entry a new order is drawn, which may begin with the clip that just
		// played.
		if(pickupSoundIndex >= PickupSounds.Length){
			GenerateRandomSequence();
			pickupSoundIndex = 0;			
		}
		
	}
	
	/// <summary>
	/// Fills each slot by rejection: it draws an index and redraws while it matches an earlier
	/// slot, which gives a permutation of 0 to n - 1. With 3 clips, draws of 2, 2, 0, 1 give the
	/// sequence 2, 0, 1.
	/// </summary>
	private void GenerateRandomSequence(){
		
		pickupSoundSequence = new int[PickupSounds.Length];
		
		for(int i = 0; i < pickupSoundSequence.Length; i++){
			
			bool exists = true;
			
			while(exists){
				
				exists = false;
				// The float Random.Range can return its maximum, so n - 0.01 truncates to at most
				// n - 1; with 4 clips, 3.99 becomes 3.
				int randomNr = (int)Random.Range(0, PickupSounds.Length - 0.01f);
				
				for(int j = 0; j < i;j++){
					
					if(randomNr == pickupSoundSequence[j]){
						exists = true;
						break;
					}
					
				}
				
				// Written even when the draw is a duplicate; the loop then overwrites it on the
				// next draw.
				pickupSoundSequence[i] = randomNr;
				
							
			}
			
		}
		
		
		
	}
}
