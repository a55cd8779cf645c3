/*
 * Computes a bonus of 10 for each unlocked gear id from 1 to 19 and caches it until
 * RefreshExperience clears the cache. The text shows "+N% XP" only on frames where the cache was
 * empty.
 */
using UnityEngine;

using UnityEngine.UI;

public class WeaponExperienceText : MonoBehaviour {
	
	private static int currentExp = -1;
	
	public static int GetExperience(){
		
		if( currentExp >= 0 )
			return currentExp;
		
		int experience = 0;
		for( int i = 1; i < 20; i++ ){
			if( IsUnlocked( i ) )
				experience += 10;
		}
		
		currentExp = experience;
		return experience;
	}
	
	//Find if weapon is bought
	public static bool IsUnlocked(int id){
		// Id 0 counts as owned without any saved key; every other id is owned once its GEAR_ key
		// exists in PlayerPrefs.
		if( id == 0 )
			return true;
		
		string saveKey	= "GEAR_"+id;
		return PlayerPrefs.HasKey( saveKey );
	}
	
	public CharacterWeaponScrollerController weaponScroller;
	public Text text;
	
	void Awake(){
		RefreshExperience();
		Update();
	}
	
	public static void RefreshExperience(){
		currentExp	= -1;
	}
	
	// Update is called once per frame
	void Update () {
		if( currentExp < 0 )
			text.text = "+"+GetExperience()+"% XP";
	}
}
