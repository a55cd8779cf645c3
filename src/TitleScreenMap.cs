/*
 * Map picker: the first click on a map selects it, and a second click on the selected map skips
 * the tutorial and loads its scene; the outline color shows the selection.
 */
using UnityEngine;

public class TitleScreenMap : MonoBehaviour {
	
	public ParticleSystem confirmParticle;
	public static int selectedMap = 0;
	public int gotoScene = 2;
	
	// Use this for initialization
	void Start () {
		// 0 means no map is selected, and the name and description texts show nothing.
		selectedMap = 0;
	}
	
	void OnMouseDown(){
		confirmParticle.Stop();
		confirmParticle.transform.parent.position = transform.position;
		confirmParticle.Play();
		if(gotoScene != selectedMap){
			selectedMap = gotoScene;
		}else{
			TutorialObject.tutorialSkip = true;
			LoadingScreen.LoadScene(gotoScene);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(gotoScene != selectedMap){
			GetComponent<Renderer>().material.SetColor("_OutlineColor", new Color(0, 0, .35f, 1f));
		}else{
			GetComponent<Renderer>().material.SetColor("_OutlineColor", Color.white);
		}
	}
}
