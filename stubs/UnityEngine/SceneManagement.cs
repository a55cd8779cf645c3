// Stand-in for UnityEngine.SceneManagement (headless engine stand-in): scenes are built by the code that the
// start registers for each build index and name (Engine.RegisterScene).
using System;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.Headless;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly SceneData m_Data;
        internal Scene(SceneData data) { m_Data = data; }

        public string name { get { return m_Data?.name; } }
        public int handle { get { return m_Data?.handle ?? 0; } }

        public static bool operator ==(Scene a, Scene b) { return a.m_Data == b.m_Data; }
        public static bool operator !=(Scene a, Scene b) { return !(a == b); }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static void ResetEvents() { activeSceneChanged = null; }
        internal static void RaiseActiveSceneChanged(Scene from, Scene to) { activeSceneChanged?.Invoke(from, to); }

        public static int sceneCount { get { return Engine.s_Scenes.Count; } }
        public static Scene GetActiveScene() { return Engine.s_Active.Handle; }
        public static Scene GetSceneAt(int index) { return Engine.s_Scenes[index].Handle; }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestLoad(sceneName, -1, mode); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Engine.RequestLoad(null, sceneBuildIndex, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.RequestLoad(sceneName, -1, mode); }
    }
}
