/*
 * Saves a PNG of the current screen to the persistent data folder, named by local time to the
 * second. The coroutine waits for end of frame so rendering is finished before ReadPixels, and
 * isProcessing ignores requests while a capture is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class ReplayScreenshot : MonoBehaviour
{
    bool isProcessing;

    public void ScreenShotReplay()
    {
        if (!isProcessing)
            StartCoroutine(Screenshot());
    }

    public IEnumerator Screenshot()
    {
        isProcessing = true;
        yield return new WaitForEndOfFrame();
        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();
        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);
        // Two captures within the same second get the same name, and the later one overwrites the
        // earlier.
        string destination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(destination, dataToSave);
        isProcessing = false;
    }
}
