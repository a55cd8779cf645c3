// Stand-in for UnityEngine.Application (headless engine stand-in): an Android phone; OpenURL and Quit print
// what they would do; LoadLevel goes through the scene loader.
using System;
using UnityEngine.Headless;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { English = 10, French = 14 }

    public enum ThreadPriority { Normal = 2, High = 4 }

    public static class Application
    {
        /// <summary>
        /// Always an Android player outside the editor, with fixed path, identifier and version.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static string dataPath { get { return "/data/app/base.apk"; } }
        public static string bundleIdentifier { get { return "com.example.game"; } }
        public static string version { get { return "1.0"; } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// Encodes a new screen-sized texture at once, not the frame Unity would render and
        /// capture.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = System.IO.Path.IsPathRooted(filename) ? filename : System.IO.Path.Combine(Engine.DataPath, filename);
            var tex = new Texture2D(Screen.width, Screen.height);
            System.IO.File.WriteAllBytes(path, tex.EncodeToPNG());
        }

        public static void LoadLevel(int index) { SceneManager.LoadScene(index, LoadSceneMode.Single); }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name, LoadSceneMode.Single); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive); }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, unlike Unity's read-only Screen size.
        /// </summary>
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("[Handheld] Vibrate"); }
    }
}
