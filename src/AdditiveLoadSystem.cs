using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The chapter scene's loader. It names the area scenes of its chapter (three areas a chapter) and,
/// while the hero waits, loads the mission's area additively; loadStart is true until it is in.
/// Then the hero comes in, unless this is the first play, whose intro brings the hero in at its end.
/// </summary>
public class AdditiveLoadSystem : MonoBehaviour {

	public static bool loadStart = false;
	public static bool isIntroLoad = true;
	private static int chapter;

	public int chapterNumber;

	public static string GetAreaWithChapter(int area){
		return "Area " + (chapter * 3 + area + 1);
	}

	void Awake(){
		chapter = chapterNumber;
		loadStart = true;
		RunnerHero.current.transform.parent.gameObject.SetActive(false);
		StartCoroutine(LoadArea());
	}

	IEnumerator LoadArea(){
		AsyncOperation async = SceneManager.LoadSceneAsync(GetAreaWithChapter(RunnerHero.current.GetMission().GetAreaNumber() % 3), LoadSceneMode.Additive);
		while(!async.isDone){
			yield return null;
		}
		loadStart = false;
		// The first play's load (and the dojo's replay of it, FirstPlay again) leaves the hero to its intro.
		if(isIntroLoad && !RunnerHero.FirstPlay){
			RunnerHero.current.transform.parent.gameObject.SetActive(true);
		}
		// The runs after the first play bring the hero in again.
		isIntroLoad = true;
	}
}
