/*
 * Looks up gear entries by id and picks one affordable offer, marking it as skipped so later calls
 * pass over it.
 */
using UnityEngine;

public class WeaponLibrary : MonoBehaviour {
	
	public WeaponInfo[] weaponInfo;
	
	public WeaponInfo GetWeapon(int id){
		for( int i = 0; i < weaponInfo.Length; i++ ){
			if( weaponInfo[i].id == id )
				return weaponInfo[i];
		}return null;
	}
	
	public WeaponInfo GetRecentAffordableWeapon(){
		int overallSakura = 0;
		overallSakura += ScoreTable.GetOverallScore().sakuraCount;
		
		int minPrice	= overallSakura;
		int select		= -1;
		for( int i = 0; i < weaponInfo.Length; i++ ){
			// The price cap shrinks to each chosen price, so the last of the cheapest eligible
			// entries wins. With 50 sakura and prices 40, 20, 20, the third entry is selected.
			if( weaponInfo[i].price <= minPrice ){
				if( weaponInfo[i].id <= 0 ) continue;
				if( weaponInfo[i].IsUnlocked() ) continue;
				if( weaponInfo[i].WasSkipped() ) continue;
				
				
				select = i;
				minPrice = weaponInfo[i].price;
			}
		}
		
		if( select < 0 )return null;
		
		weaponInfo[select].Skip();
		return weaponInfo[select];
	}
}
