// The phone running the game: the Unity player's part. It registers the build's scenes, opens the boot scene and
// turns typed commands into touches, keys and frames of the headless engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Player
{
    public sealed class Phone
    {
        public const string Commands = "tap NAME [N] | swipe left|right|up|down | touch X Y | release | key NAME | wait SECONDS | show | quit";
        public const string Usage = "usage: " + Commands;

        /// <summary>True once the game or the user quit: the game's quit has run and the saves are written.</summary>
        public bool Quit { get; private set; }

        /// <summary>A phone with the game installed, its saves in the data folder; nothing runs until Boot.</summary>
        public Phone(string dataFolder)
        {
            Engine.Reset();
            Engine.DataPath = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(Engine.DataPath);
            BuildSettings.Register();
            UnityEngine.Random.InitState(1);
        }

        /// <summary>Opens the boot scene and runs its first frame.</summary>
        public void Boot()
        {
            Engine.LoadSceneNow(BuildSettings.BootScene);
            Engine.Step();
            string quit = CheckQuit();
            if (quit != null) Console.WriteLine(quit);
        }

        /// <summary>Runs one typed command; returns what the command itself prints (the game prints as it goes).</summary>
        public string Execute(string line)
        {
            string text = (line ?? "").Trim();
            if (text.Length == 0 || text.StartsWith("#")) return "";
            if (Quit) return "the game has quit";
            int space = text.IndexOf(' ');
            string command = (space < 0 ? text : text.Substring(0, space)).ToLowerInvariant();
            string rest = space < 0 ? "" : text.Substring(space + 1).Trim();
            string output = Run(command, rest);
            string quit = CheckQuit();
            if (quit != null) output = output.Length == 0 ? quit : output + "\n" + quit;
            return output;
        }

        string Run(string command, string rest)
        {
            string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (command)
            {
                case "tap" when rest.Length > 0:
                    return Tap(rest);
                case "swipe" when args.Length == 1:
                    return Swipe(args[0].ToLowerInvariant());
                case "touch" when args.Length == 2 && TryFloat(args[0], out float x) && TryFloat(args[1], out float y):
                    Input.QueueTouchDown(new Vector2(x, y));
                    RunQueued();
                    return "";
                case "release" when args.Length == 0:
                    Input.QueueTouchUp();
                    RunQueued();
                    return "";
                case "key" when args.Length == 1 && char.IsLetter(args[0][0]) && Enum.TryParse(args[0], true, out KeyCode key):
                    Input.QueueKey(key);
                    RunQueued();
                    return "";
                case "wait" when args.Length == 1 && TryFloat(args[0], out float seconds) && seconds >= 0:
                    Engine.Run(seconds);
                    return "";
                case "show" when args.Length == 0:
                    return Show();
                case "quit" when args.Length == 0:
                    Engine.Quit();
                    Quit = true;
                    return "";
                default:
                    return Usage;
            }
        }

        /// <summary>After a command: the game's own Application.Quit ends the app once.</summary>
        string CheckQuit()
        {
            if (Quit || !Engine.QuitRequested) return null;
            Engine.Quit();
            Quit = true;
            return "[the game quit]";
        }

        static bool TryFloat(string s, out float value)
        {
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && !float.IsNaN(value) && !float.IsInfinity(value);
        }

        /// <summary>Frames until the queued input has all been fed, plus one.</summary>
        static void RunQueued()
        {
            while (Input.HasQueuedInput && !Engine.QuitRequested) Engine.Step();
            if (!Engine.QuitRequested) Engine.Step();
        }

        static Vector2 ScreenCentre { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

        // ---- tap ----

        /// <summary>The first (else the Nth, from 1, where the name ends in N) active object of that name, a pressable one first.</summary>
        string Tap(string name)
        {
            List<GameObject> named = Named(name);
            int nth = 1, number, space = name.LastIndexOf(' ');
            if (named.Count == 0 && space > 0 && int.TryParse(name.Substring(space + 1), NumberStyles.None, CultureInfo.InvariantCulture, out number) && number > 0)
            {
                nth = number;
                named = Named(name = name.Substring(0, space));
            }
            if (named.Count < nth) return "no active object named " + name + (nth > 1 ? " (" + nth + ")" : "");
            List<GameObject> pressable = named.Where(Pressable).ToList();
            GameObject target = (pressable.Count >= nth ? pressable : named)[nth - 1];
            Input.QueueTouchDown(ScreenPoint(target), target);
            Input.QueueTouchUp();
            RunQueued();
            return "";
        }

        static List<GameObject> Named(string name) { return Object.FindObjectsOfType<GameObject>().Where(g => g.name == name).ToList(); }

        static readonly string[] s_MouseMessages = { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" };

        /// <summary>A button, a toggle, or a script that answers a touch.</summary>
        static bool Pressable(GameObject go)
        {
            if (go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null) return true;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (string message in s_MouseMessages)
                        if (t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
                            return true;
            return false;
        }

        /// <summary>Where the object shows on the screen: a world object through the main camera; UI (not laid out
        /// headless) and anything off screen at the screen's centre.</summary>
        static Vector2 ScreenPoint(GameObject go)
        {
            Camera cam = Camera.main;
            if (cam != null && !(go.transform is RectTransform))
            {
                Vector3 p = cam.WorldToScreenPoint(go.transform.position);
                if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return new Vector2(p.x, p.y);
            }
            return ScreenCentre;
        }

        // ---- swipe ----

        string Swipe(string direction)
        {
            Vector2 step;
            switch (direction)
            {
                case "left": step = new Vector2(-Screen.width / 3f, 0); break;
                case "right": step = new Vector2(Screen.width / 3f, 0); break;
                case "up": step = new Vector2(0, Screen.height / 3f); break;
                case "down": step = new Vector2(0, -Screen.height / 3f); break;
                default: return Usage;
            }
            Vector2 start = ScreenCentre;
            Input.QueueTouchDown(start);
            for (int i = 1; i <= 4; i++) Input.QueueTouchMove(start + step * (i / 4f));
            Input.QueueTouchUp();
            RunQueued();
            return "";
        }

        // ---- show ----

        static string Show()
        {
            GameObject[] active = Object.FindObjectsOfType<GameObject>();
            var scenes = new List<string>();
            for (int i = 0; i < SceneManager.sceneCount; i++) scenes.Add(SceneManager.GetSceneAt(i).name);
            // The kept objects' scene is not among SceneManager's; an active object in it shows it.
            if (active.Any(g => g.scene.name == "DontDestroyOnLoad")) scenes.Add("DontDestroyOnLoad");

            var lines = new List<string> { "scenes: " + string.Join(", ", scenes) };
            foreach (GameObject go in active)
                foreach (Component c in go.GetComponents<Component>())
                {
                    string text = c is Text t && t.isActiveAndEnabled ? t.text
                        : c is TextMesh tm ? tm.text
                        : c is GUIText gt && gt.isActiveAndEnabled ? gt.text
                        : null;
                    if (!string.IsNullOrEmpty(text))
                        lines.Add(go.name + ": " + text.Replace("\r", "\\r").Replace("\n", "\\n"));
                }
            return string.Join("\n", lines);
        }
    }
}
