/*
 * Serializable gear entry whose unlocked and popup-skipped flags live in PlayerPrefs, keyed by id;
 * id 0 always counts as both unlocked and skipped.
 */
using UnityEngine;
using System;

[Serializable]
public class WeaponInfo{
	public Sprite thumbnail;
	public string name 		= "Error";
	public int id			= -1;
	public int price		= 10;
	
	public bool IsUnlocked(){
		return WeaponExperienceText.IsUnlocked( id );
	}
	
	public void Skip( ){
		string saveKey = "SKIPPED_POPUP_GEAR_"+id;
		PlayerPrefs.SetInt( saveKey, 1 );
	}
	
	public bool WasSkipped(){
		if( id == 0 )
			return true;
		
		string saveKey = "SKIPPED_POPUP_GEAR_"+id;
		return PlayerPrefs.HasKey(saveKey);
	}
}
