/*
 * Drives a counted tutorial step. Each frame it reads the HUD's tutorial counter for the chosen
 * condition and subtracts the value captured on the first Update. It then shows the remaining
 * count between a condition-specific prefix and noun. Once the gain reaches quotaEnd, it spawns an
 * optional object and tells the parent tutorial to finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialQuota : MonoBehaviour {
	
	public TutorialObject 	tutorialParent;
	public Text 			quotaText;
	public int 				quotaEnd = 5;
	/// <summary>
	/// A value of -1 means no baseline has been captured yet; Update fills it on its first frame,
	/// so progress is counted only from that point.
	/// </summary>
	private int quotaStart = -1;
	public TutorialCondition tutorialCondition;
	public string			forceSuffix = string.Empty;
	public CanvasGroup 		canvas;
	public GameObject spawnAtEnd;
	// Use this for initialization
	void Awake(){
		// In debug mode the target is capped at 2.
		if( RunnerHero.DebugMode && quotaEnd > 2 )
			quotaEnd = 2;
	}
	
	string GetPrefix(){
		switch( tutorialCondition ){
		case TutorialCondition.AvoidCollectTutorial: return "Collect";
		case TutorialCondition.BuffTutorial: return "Collect";
		case TutorialCondition.CollectRubies: return "Collect";
		case TutorialCondition.GeneralTutorial: return "General";
		case TutorialCondition.KillTutorial: return "Beat";
		case TutorialCondition.ShurikenTutorial: return "Shuriken";
		case TutorialCondition.SwipeKillTutorial: return "Swipe Slash";
		case TutorialCondition.SwipeTurnTutorial: return "Turn in a";
		case TutorialCondition.TapTutorial: return "Beat";
		case TutorialCondition.SlashAllTutorial: return "Use";
		}

		return string.Empty;
	}

	string GetSuffix(){
		int quota = RunnerHero.current.hudSystem.GetTutorialQuota( tutorialCondition ) - quotaStart;
		
		// A forced suffix of two or more characters replaces the built-in nouns and gets an "s"
		// unless one or fewer remain; a one-character suffix is ignored.
		if( forceSuffix.Length > 1 ){
			return forceSuffix + (( quotaEnd - quota <= 1 ) ? "" : "s");
		}
		
		// Singular nouns apply when one or fewer remain, so quotaEnd 5 with 4 collected gives "1
		// Ruby". Conditions without a singular form fall through to the plural list.
		if( quotaEnd - quota <= 1 ){
			switch( tutorialCondition ){
			case TutorialCondition.AvoidCollectTutorial: return "Ruby";
			case TutorialCondition.CollectRubies: return "Ruby";
			case TutorialCondition.KillTutorial: return "Enemy";
			case TutorialCondition.ShurikenTutorial: return "Enemy";
			case TutorialCondition.SwipeKillTutorial: return "Enemy";
			case TutorialCondition.TapTutorial: return "Enemy";
			}
		}
		
		switch( tutorialCondition ){
		case TutorialCondition.AvoidCollectTutorial: return "Rubies";
		case TutorialCondition.BuffTutorial: return "Speed Up Boost";
		case TutorialCondition.CollectRubies: return "Rubies";
		case TutorialCondition.KillTutorial: return "Enemies";
		case TutorialCondition.ShurikenTutorial: return "Enemies";
		case TutorialCondition.SwipeKillTutorial: return "Enemies";
		case TutorialCondition.TapTutorial: return "Enemies";
		case TutorialCondition.SlashAllTutorial: return "Slash All Skill";
		case TutorialCondition.SwipeTurnTutorial: return "Corner Once";
		}

		return string.Empty;
	}
	
	void Update () {
		if( quotaStart < 0 )
			quotaStart 	= RunnerHero.current.hudSystem.GetTutorialQuota( tutorialCondition );
		
		RunnerHero.current.hudSystem.tutorial = true;
		
		int quota 	= RunnerHero.current.hudSystem.GetTutorialQuota( tutorialCondition ) - quotaStart;
		string status = GetPrefix()+" ";
		// Turn tutorials show no number, only the prefix and "Corner Once"; every other condition
		// shows the remaining count.
		if( tutorialCondition != TutorialCondition.SwipeTurnTutorial )
			status += (quotaEnd - quota).ToString();
		status += " "+GetSuffix();
		quotaText.text = status;
		
		// In the buff tutorial the panel turns fully transparent once the current score records a
		// power-up, while counting carries on.
		if( tutorialCondition == TutorialCondition.BuffTutorial )
			if( RunnerHero.current.hudSystem.currentScore != null )
				if( RunnerHero.current.hudSystem.currentScore.powerups > 0 )
					canvas.alpha = 0f;
		
		if( quota >= quotaEnd ){
			if(spawnAtEnd != null)
				Instantiate(spawnAtEnd);
			tutorialParent.FinishTutorial();
		}
	}
}
