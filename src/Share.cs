/*
 * Shares a screenshot and a score message through the Android share sheet. A share tap hides the
 * overlay bars and the nonShareInterface objects and shows the shareInterface ones. The coroutine
 * then waits for the frame to finish, saves the screen as a PNG in persistentDataPath and builds
 * the text from the prefix, an optional score and the suffix. Outside the editor it sends both in
 * an ACTION_SEND chooser. The UI is restored at the coroutine's end, and isProcessing keeps a
 * second coroutine from starting in the meantime.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Collections;
using System.IO;


public class Share : MonoBehaviour {

	public GameObject[] shareInterface;
	public GameObject[] nonShareInterface;
	bool isProcessing;

	string postPrefix = "Scored ";
	string postSuffix = " in #YureiNinja !! Try to beat me: ";
	public bool addScore = true;

	string ScreenshotName = "screenshot.png";
	string iosUrl = "https://itunes.apple.com/ph/app/yurei-ninja/id934003228?mt=8\n";
	string googleplayUrl = "https://play.google.com/store/apps/details?id=com.ralvovik.yureininja\n";

	public Share () {

	}

	//regular
	public void HighscoreShareTapped()
	{
		ShareTapped("New Highscore ");
	}

	public void ShareTapped()
	{
		ShareTapped(postPrefix);
	}
	
	//custom prefix
	public void ShareTapped(string newPrefix)
	{
		// The UI is swapped before the isProcessing check, so a tap during a share repeats the
		// hide step, and the running coroutine still restores the UI.
		PreShareActivity(true);

		if(!isProcessing)
			StartCoroutine(ShareScreenshot(newPrefix));
	}

	void PreShareActivity(bool hideUI)
	{
		if (hideUI)
		{
			OverlayManager.Instance.Close(OverlayMenu.CurrencyBar);
			OverlayManager.Instance.Close(OverlayMenu.LevelSystem);
			
			for (int i = 0; i < shareInterface.Length;i++)
			{
				shareInterface[i].SetActive(true);
			}
			
			for (int i =0; i < nonShareInterface.Length;i++)
			{
				nonShareInterface[i].SetActive(false);
			}
		}
		else
		{
			OverlayManager.Instance.Open(OverlayMenu.CurrencyBar);
			OverlayManager.Instance.Open(OverlayMenu.LevelSystem);
			
			for (int i = 0; i < shareInterface.Length;i++)
			{
				shareInterface[i].SetActive(false);
			}
			
			for (int i =0; i < nonShareInterface.Length;i++)
			{
				nonShareInterface[i].SetActive(true);
			}
		}
	}
	
	public IEnumerator ShareScreenshot(string newPrefix)
	{
		isProcessing = true;
		
		// wait for graphics to render
		yield return new WaitForEndOfFrame();
		if (File.Exists(Path.Combine(Application.persistentDataPath,"yureiNinjaScreenshot.png")))
		{
			File.Delete(Path.Combine(Application.persistentDataPath,"yureiNinjaScreenshot.png"));
		}
		// The end-of-frame wait lets ReadPixels copy the finished frame with the share UI already
		// showing; RGB24 keeps no alpha.
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();

		byte[] dataToSave = screenTexture.EncodeToPNG();
		// Only the PNG bytes are needed after encoding, so the texture is freed at once.
		Destroy(screenTexture);
		string destination = Path.Combine( Application.persistentDataPath, "yureiNinjaScreenshot.png");
		File.WriteAllBytes(destination, dataToSave);
		
		string textOutput = newPrefix;
		// The score is cast to int and joined with no separator, so the prefix must end in a
		// space, as "Scored " does.
		if (addScore)
			textOutput += "" + (int)RunnerHero.current.hudSystem.currentScore.currentScore;
		
		textOutput += postSuffix;
		
		//mobile sharing, since other plugins have issues with ios
		if(!Application.isEditor)
		{
			// Only googleplayUrl is appended to the text, and the empty subject becomes the
			// chooser's title.
			ShareSystem(textOutput + googleplayUrl, destination,"","");
		}
		
		isProcessing = false;
		PreShareActivity(false);				
	}

	public void ShareSystem(string shareText, string imagePath, string url, string subject="" )
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" + imagePath);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
		currentActivity.Call("startActivity", jChooser);

	}
}
