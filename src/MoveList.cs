using UnityEngine;

/// <summary>
/// The list of moves that the tutorial of the first play teaches. When the tutorial ends it closes,
/// and the first play is over: from then on the app counts its openings (TimesAppOpened).
/// </summary>
public class MoveList : MonoBehaviour {

	public void EndTutorial(){
		gameObject.SetActive(false);
		if(!PlayerPrefs.HasKey("TimesAppOpened")){
			PlayerPrefs.SetInt("TimesAppOpened", 1);
			PlayerPrefs.Save();
		}
	}
}
