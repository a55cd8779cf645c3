/*
 * Shares a screenshot of the current run, with a score message, through the Android share sheet.
 * ShareScreenshot asks Unity for a capture in the persistent data folder, and the coroutine polls
 * once per frame until the file exists. Share then builds an ACTION_SEND intent through the Java
 * bridge, carrying the image as a file URI, a PNG type and the text, and starts a chooser from the
 * current Unity activity.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class NativeShare : MonoBehaviour
{
    /// <summary>
    /// CaptureScreenshot gets only this file name, which on mobile resolves under
    /// persistentDataPath, the same folder the existence check uses.
    /// </summary>
    private string ScreenshotName = "screenshot.png";
    private string iosUrl = "http://appstore.com/examplegame";
    private string googleplayUrl = "http://play.google.com/store/apps/details?id=com.example.game";
    
    public void ShareScreenshot()
    {
        string screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
        // The screenshot is written asynchronously, so the last capture's file is removed and the
        // share waits until this capture's file is there.
        File.Delete(screenShotPath);
        Application.CaptureScreenshot(ScreenshotName);
        // The score is truncated to an integer, so 1234.9 is shown as 1234.
        StartCoroutine(ShareWhenWritten("Scored " + (int)RunnerHero.current.hudSystem.currentScore.currentScore + " in #YureiNinja! Try to beat me: " + googleplayUrl , screenShotPath));
    }

    IEnumerator ShareWhenWritten(string shareText, string screenShotPath)
    {
        while (!File.Exists(screenShotPath))
            yield return null;
        Share(shareText, screenShotPath, string.Empty, string.Empty);
    }

    public void Share(string shareText, string imagePath, string url, string subject = "")
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // The subject string becomes the chooser's title.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
        currentActivity.Call("startActivity", chooser);
    }
}
