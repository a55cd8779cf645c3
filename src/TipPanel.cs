/*
 * Fills a death heading and a game tip on a UI panel, using the death category held in
 * TipDatabase.nextTip. On the title screen the panel fills itself in Awake; elsewhere UpdateTip is
 * called from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : MonoBehaviour {
	
	public TipDatabase database;
	
	public Text playerDeath;
	public Text gameTip;
	
	public bool titleScreen;
	
	void Awake(){
		if(titleScreen){
			UpdateTip();
		}
	}
	
	public void UpdateTip(){
		playerDeath.text = GetDeathText();
		// Both texts read nextTip before it is cleared below. Clearing it first would lose the
		// category.
		gameTip.text = database.GetTipText();
		TipDatabase.nextTip = PlayerDeath.None;
	}
	
	string GetDeathText(){
		string tip = GetDeathName(TipDatabase.nextTip);
		
		// The "Game Tips" fallback is shown without a prefix. Named deaths get "Against " on the
		// title screen and "Death by " elsewhere. For example, Pitfall gives "Death by a Pit".
		if(titleScreen){
			if(tip == "Game Tips"){
				return tip;
			}
		
			tip = "Against " + tip;
			return tip;
		}else{
			if(tip == "Game Tips"){
				return tip;
			}
		
			tip = "Death by " + tip;
			return tip;
		}
	}
	
	/// <summary>
	/// Values without a case, None among them, leave ret empty and become "Game Tips". Each named
	/// death is also reported to analytics on every call.
	/// </summary>
	public static string GetDeathName(PlayerDeath death){
		string ret = string.Empty;
		
		switch(death){
		case PlayerDeath.TrapJump:
			ret = "a Trap";
			break;
		case PlayerDeath.TrapSlide:
			ret = "a Trap";
			break;
		case PlayerDeath.TrapStatic:
			ret = "a Trap";
			break;
		case PlayerDeath.Mook:
			ret = "an Enemy";
			break;
		case PlayerDeath.Berserker:
			ret = "a Berserker";
			break;
		case PlayerDeath.Pitfall:
			ret = "a Pit";
			break;
		case PlayerDeath.Boss:
			ret = "a Boss";
			break;
		case PlayerDeath.SuddenMook:
			ret = "an Enemy";
			break;
		case PlayerDeath.Groggy:
			ret = "Getting Stunned";
			break;
		case PlayerDeath.Projectile:
			ret = "a Projectile";
			break;
		case PlayerDeath.Jumper:
			ret = "a Jumper";
			break;
		}
		
		if(string.IsNullOrEmpty(ret)){
			ret = "Game Tips";
		}else{
			AnalyticsSystem.currentGamePlay.ReportGameDeath(death);
		}
		
		return ret;
	}
}
