/*
 * Shows the app version, with an optional prefix, name and suffix, on whichever of the three text
 * components are assigned. When addFPS is set, it appends an averaged frame rate that refreshes
 * every updateInterval seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionText : MonoBehaviour {
	
	public Text textUI;
	public TextMesh textMesh;
	public GUIText textGUI;
	
	string versionNumber = "v1.32.1";
	string versionName = string.Empty;
	public string suffix;
	string resultText = string.Empty;
	public string preffix;
	public bool addName = false;
	
	public 		float updateInterval = 0.5f;
	 
	 private 	float accum 	= 0; // FPS accumulated over the interval
	 private	int frames 	= 0; // Frames drawn over the interval
	 private	float timeleft; // Left time for current interval

	public bool addFPS = false;
	
 
	// Use this for initialization
	void Awake(){
		// Replaces the hard-coded default with the build's version string before Start composes
		// the text.
		versionNumber = "v"+Application.version;
	}
	
	void Start () {
		string versionInfo = versionNumber;
		if( addName )
			versionInfo += " - "+versionName;
		
		
		resultText = preffix + versionInfo + suffix;

		if( textGUI != null)
			textGUI.text 	= resultText;
		
		if( textMesh != null)
			textMesh.text 	= resultText;
		
		UpdateText();
		timeleft 	= updateInterval;
		
		if( !ChangedResolution){
			ChangedResolution = true;
			return;
		}
	}
	
	public static bool ChangedResolution = false;
	
	void Update(){
		if( !addFPS )
			return;
		timeleft -= Time.deltaTime;
		// Adds timeScale/deltaTime each frame; dividing the sum by frames gives the mean, so 30
		// frames of 1/60 s at scale 1 average 60.
		accum += Time.timeScale/Time.deltaTime;
		frames++;
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 ){
			UpdateText();
		}
	}
	
	void UpdateText(){
		
		// With no frames counted, 0/0 gives NaN and the FPS text stays empty; values above 60 are
		// clamped to 60.
		float fps = accum/frames;
		
		if( fps >= 60f )
			fps = 60f;
		
		string fps_text = string.Empty;
		if( !float.IsNaN( fps ))
			fps_text = string.Format(" {0:F2} FPS", fps);
		
					timeleft 	= updateInterval;
			accum 		= 0;
			frames 		= 0;
		if( textGUI != null)
			textGUI.text 	= resultText + fps_text;
		
		if( textMesh != null)
			textMesh.text 	= resultText + fps_text;
		
		if( textUI != null)
			textUI.text 	= resultText + fps_text;
	}
}
