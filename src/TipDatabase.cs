/*
 * Holds designer-filled lists of tip strings, one list per category, and returns one tip at
 * random. GetTipText asks GetTipId for a category number and maps it to a list. The static nextTip
 * chooses that category when it is not negative; otherwise one of the first four lists is drawn.
 * TipPanel reads nextTip and then resets it to None.
 */
using System;
using UnityEngine;

[Serializable]
public class GameTip{
	
	public string tip;
	
}

public class TipDatabase : MonoBehaviour{
	
	public GameTip[] gameTipGeneral;
	public GameTip[] gameTipMission;
	public GameTip[] gameTipTrap;
	public GameTip[] gameTipTrapJump;
	public GameTip[] gameTipTrapSlide;
	public GameTip[] gameTipTrapStatic;
	public GameTip[] gameTipMook;
	public GameTip[] gameTipBerserker;
	public GameTip[] gameTipPitfall;
	public GameTip[] gameTipBoss;
	public GameTip[] gameTipGroggy;
	public GameTip[] gameTipProjectile;
	public GameTip[] gameTipJumper;
	public GameTip[] gameTipSuddenMook;
	
	public static PlayerDeath nextTip = PlayerDeath.None;
	
	/// <summary>
	/// Random.Range with int bounds leaves out the upper bound, so the fallback gives 0 to 3:
	/// general, mission, trap or trap-jump tips.
	/// </summary>
	public int GetTipId(){
		if(nextTip >= 0){
			return (int)nextTip;
		}else{
			int id = UnityEngine.Random.Range(0,4);
			return id;
		}
	}
	
	public string GetTipText(){
		
		// The case numbers are the integer values of PlayerDeath, taken from the cast in GetTipId.
		// Any id outside 0 to 13 falls back to the general list.
		switch(GetTipId()){
		case 0:
			return GetRandom(gameTipGeneral);
		case 1:
			return GetRandom(gameTipMission);
		case 2:
			return GetRandom(gameTipTrap);
		case 3:
			return GetRandom(gameTipTrapJump);
		case 4:
			return GetRandom(gameTipTrapSlide);
		case 5:
			return GetRandom(gameTipTrapStatic);
		case 6:
			return GetRandom(gameTipMook);
		case 7:
			return GetRandom(gameTipBerserker);
		case 8:
			return GetRandom(gameTipPitfall);
		case 9:
			return GetRandom(gameTipBoss);
		case 10:
			return GetRandom(gameTipGroggy);
		case 11:
			return GetRandom(gameTipProjectile);
		case 12:
			return GetRandom(gameTipJumper);
		case 13:
			return GetRandom(gameTipSuddenMook);
		default:
			return GetRandom(gameTipGeneral);
		}
	}
	
	/// <summary>
	/// The array must hold at least one tip. For an empty array, Range(0,0) returns 0 and indexing
	/// it throws.
	/// </summary>
	public string GetRandom(GameTip[] gameTip){
		return gameTip[UnityEngine.Random.Range(0,gameTip.Length)].tip;
	}
	
}
