// The headless engine stand-in's frame loop and object registry: what the Unity player does between the
// game's scripts (life-cycle messages, coroutines, Invoke, physics triggers, scene loads, destruction).
// The start program (player/) drives it; it has no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.Headless
{
    /// <summary>Something the frame loop advances once a frame after Update (animations, sounds).</summary>
    internal interface ITick
    {
        void Tick();
    }

    public static class Engine
    {
        public enum Phase { AfterUpdate, EndOfFrame }

        /// <summary>Game time that one frame lasts (unscaled).</summary>
        public const float FrameStep = 1f / 60f;

        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<SceneData> s_Scenes = new List<SceneData>();
        internal static SceneData s_Active, s_Building, s_DontDestroy;
        static int s_DeferDepth, s_AssetDepth, s_SceneHandles;
        static List<Component> s_PendingAwake = new List<Component>();
        static List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static List<(Object obj, float at)> s_DestroyQueue = new List<(Object, float)>();
        static List<PendingLoad> s_Loads = new List<PendingLoad>();
        static Dictionary<string, SceneInfo> s_ScenesByName = new Dictionary<string, SceneInfo>();
        static Dictionary<int, SceneInfo> s_ScenesByIndex = new Dictionary<int, SceneInfo>();
        internal static List<(string path, Object asset)> s_Resources = new List<(string, Object)>();

        /// <summary>The data folder: PlayerPrefs and Application.persistentDataPath live here.</summary>
        public static string DataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "headless-player");

        /// <summary>Set once the game calls Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        static Engine() { Reset(); }

        /// <summary>Forgets every object, scene, resource and input; time starts again at zero.</summary>
        public static void Reset()
        {
            s_Objects = new List<GameObject>();
            s_Scenes = new List<SceneData>();
            s_PendingAwake = new List<Component>();
            s_StartQueue = new List<MonoBehaviour>();
            s_DestroyQueue = new List<(Object, float)>();
            s_Loads = new List<PendingLoad>();
            s_ScenesByName = new Dictionary<string, SceneInfo>();
            s_ScenesByIndex = new Dictionary<int, SceneInfo>();
            s_Resources = new List<(string, Object)>();
            s_DeferDepth = 0; s_AssetDepth = 0;
            s_DontDestroy = new SceneData("DontDestroyOnLoad", ++s_SceneHandles);
            s_Active = new SceneData("", ++s_SceneHandles);
            s_Scenes.Add(s_Active);
            s_Building = null;
            QuitRequested = false;
            SceneManager.ResetEvents();
            Physics.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            // The SDK stand-ins start again as after the app's launch.
            AudioListener.ResetStandIn();
            RenderSettings.ResetStandIn();
            Social.ResetStandIn();
            GooglePlayGames.PlayGamesPlatform.ResetStandIn();
            Advertisements.Advertisement.ResetStandIn();
            Purchasing.StandInStore.ResetStandIn();
            ChartboostSDK.Chartboost.ResetStandIn();
            global::GooglePlayDownloader.resetPath();
        }

        // ---- scenes ----

        sealed class SceneInfo
        {
            public string name;
            public Action build;
        }

        sealed class PendingLoad
        {
            public SceneInfo info;
            public LoadSceneMode mode;
            public AsyncOperation op;
        }

        /// <summary>Registers a scene of the build: its build index, its name and the code that creates its objects.</summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            var info = new SceneInfo { name = name, build = build };
            s_ScenesByName[name] = info;
            s_ScenesByIndex[buildIndex] = info;
        }

        internal static AsyncOperation RequestLoad(string name, int index, LoadSceneMode mode)
        {
            SceneInfo info = null;
            if (name != null) s_ScenesByName.TryGetValue(name, out info);
            else s_ScenesByIndex.TryGetValue(index, out info);
            if (info == null)
            {
                Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var load = new PendingLoad { info = info, mode = mode, op = new AsyncOperation() };
            s_Loads.Add(load);
            return load.op;
        }

        /// <summary>Loads a scene now, outside the frame loop (the start's first scene).</summary>
        public static void LoadSceneNow(string name)
        {
            RequestLoad(name, -1, LoadSceneMode.Single);
            ProcessLoads();
        }

        static void ProcessLoads()
        {
            List<PendingLoad> loads = s_Loads;
            s_Loads = new List<PendingLoad>();
            foreach (PendingLoad load in loads)
            {
                SceneData old = s_Active;
                if (load.mode == LoadSceneMode.Single)
                {
                    foreach (SceneData sd in s_Scenes.ToList())
                    {
                        foreach (GameObject go in s_Objects.Where(g => g.m_Scene == sd && g.m_Transform.m_Parent == null).ToList())
                            DestroyNow(go);
                        sd.loaded = false;
                        s_Scenes.Remove(sd);
                    }
                }
                var scene = new SceneData(load.info.name, ++s_SceneHandles);
                s_Scenes.Add(scene);
                if (load.mode == LoadSceneMode.Single) s_Active = scene;
                using (DeferAwake())
                {
                    SceneData previous = s_Building;
                    s_Building = scene;
                    try { load.info.build(); }
                    catch (Exception ex) { Debug.LogException(ex); }
                    finally { s_Building = previous; }
                }
                // Additive loads raise no SceneManager event here, whereas Unity's SceneManager
                // raises sceneLoaded for additive loads as well.
                if (load.mode == LoadSceneMode.Single)
                    SceneManager.RaiseActiveSceneChanged(old.Handle, scene.Handle);
                load.op.Complete();
            }
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
            if (s_AssetDepth > 0) go.m_IsAsset = true;
            else go.m_Scene = s_Building ?? s_Active;
        }

        /// <summary>Objects created inside this scope are assets (prefabs): they belong to no scene, get no
        /// messages and are found by nothing but Instantiate and Resources.</summary>
        public static IDisposable CreatingAssets()
        {
            s_AssetDepth++;
            return new Scope(() => s_AssetDepth--);
        }

        internal static IDisposable DeferAwake()
        {
            s_DeferDepth++;
            return new Scope(() =>
            {
                if (--s_DeferDepth > 0) return;
                while (s_PendingAwake.Count > 0)
                {
                    List<Component> pending = s_PendingAwake;
                    s_PendingAwake = new List<Component>();
                    foreach (Component c in pending)
                        if (c is Behaviour b && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
                            AwakeAndEnable(b);
                }
            });
        }

        sealed class Scope : IDisposable
        {
            Action m_End;
            public Scope(Action end) { m_End = end; }
            public void Dispose() { m_End?.Invoke(); m_End = null; }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (s_DeferDepth > 0) s_PendingAwake.Add(c);
            else if (b.m_GameObject.activeInHierarchy) AwakeAndEnable(b);
        }

        /// <summary>Awake (once) and OnEnable for a script; the engine's own behaviours get OnEngineEnable.</summary>
        static void AwakeAndEnable(Behaviour b)
        {
            if (!(b is MonoBehaviour mb))
            {
                if (!b.m_EngineEnabled && b.m_Enabled && b.m_GameObject.activeInHierarchy)
                {
                    b.m_EngineEnabled = true;
                    b.OnEngineEnable();
                }
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                CallMessage(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.m_Enabled && !mb.m_EnableCalled && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_EnableCalled = true;
                CallMessage(mb, "OnEnable");
                if (!mb.m_Started && !mb.m_StartPending)
                {
                    mb.m_StartPending = true;
                    s_StartQueue.Add(mb);
                }
            }
        }

        static void Disable(Behaviour b)
        {
            if (!(b is MonoBehaviour mb))
            {
                if (b.m_EngineEnabled) { b.m_EngineEnabled = false; b.OnEngineDisable(); }
                return;
            }
            if (!mb.m_EnableCalled) return;
            mb.m_EnableCalled = false;
            CallMessage(mb, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.m_GameObject.activeInHierarchy) return;
            if (b is MonoBehaviour mb && !mb.m_Awoken) return;
            if (b.m_Enabled) AwakeAndEnable(b);
            else Disable(b);
        }

        static List<Behaviour> LiveBehaviours(GameObject root)
        {
            var list = new List<Behaviour>();
            if (root == null || !root.activeInHierarchy) return list;
            foreach (GameObject g in root.Descendants(false))
                foreach (Component c in g.m_Components)
                    if (c is Behaviour b && !b.m_Destroyed) list.Add(b);
            return list;
        }

        /// <summary>Applies an activation or parent change and sends Awake/OnEnable/OnDisable to what it turned on or off.</summary>
        internal static void ChangeActive(GameObject go, Action change)
        {
            var before = LiveBehaviours(go);
            var allBefore = go.activeInHierarchy ? new HashSet<GameObject>(go.Descendants(false)) : new HashSet<GameObject>();
            change();
            var after = LiveBehaviours(go);
            var afterSet = new HashSet<Behaviour>(after);
            var allAfter = go.activeInHierarchy ? new HashSet<GameObject>(go.Descendants(false)) : new HashSet<GameObject>();
            foreach (Behaviour b in before)
                if (!afterSet.Contains(b)) Disable(b);
            foreach (GameObject g in allBefore)
                if (!allAfter.Contains(g))
                    foreach (Component c in g.m_Components)
                        if (c is MonoBehaviour mb) foreach (Coroutine co in mb.m_Coroutines.ToList()) co.Stop();
            var beforeSet = new HashSet<Behaviour>(before);
            if (s_DeferDepth > 0)
            {
                foreach (Behaviour b in after)
                    if (!beforeSet.Contains(b) && !s_PendingAwake.Contains(b)) s_PendingAwake.Add(b);
                return;
            }
            foreach (Behaviour b in after)
                if (!beforeSet.Contains(b) && !b.m_Destroyed && b.m_GameObject.activeInHierarchy) AwakeAndEnable(b);
        }

        internal static void MoveToScene(GameObject go, SceneData scene, bool asset)
        {
            foreach (GameObject g in go.Descendants(true))
            {
                g.m_Scene = scene;
                g.m_IsAsset = asset;
            }
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root)
        {
            if (root.m_IsAsset) return;
            MoveToScene(root, s_DontDestroy, false);
        }

        internal static bool IsLoaded(GameObject g)
        {
            return !g.m_Destroyed && !g.m_IsAsset && g.m_Scene != null && (g.m_Scene.loaded || g.m_Scene == s_DontDestroy);
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return s_Objects.Where(g => IsLoaded(g) && g.activeInHierarchy).ToList();
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject)) return ActiveObjects().Cast<Object>();
            return ActiveObjects().SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).Cast<Object>().ToList();
        }

        /// <summary>All components of the loaded scenes that are on active objects, in creation order.</summary>
        internal static List<T> Live<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject g in s_Objects)
                if (IsLoaded(g) && g.activeInHierarchy)
                    foreach (Component c in g.m_Components)
                        if (c is T t && !c.m_Destroyed) list.Add(t);
            return list;
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add((obj, t <= 0 ? float.NegativeInfinity : Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) EndBehaviour(mb);
                else if (c is Behaviour b) Disable(b);
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                c.OnDestroyedByEngine();
            }
            else
            {
                obj.m_Destroyed = true;
                obj.OnDestroyedByEngine();
            }
        }

        static void EndBehaviour(MonoBehaviour mb)
        {
            Disable(mb);
            foreach (Coroutine co in mb.m_Coroutines.ToList()) co.Stop();
            mb.m_Invokes.Clear();
            if (mb.m_Awoken) CallMessage(mb, "OnDestroy");
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToList())
                if (c is MonoBehaviour mb) EndBehaviour(mb);
                else if (c is Behaviour b) Disable(b);
            foreach (Transform child in go.m_Transform.m_Children.ToList())
                DestroyGameObject(child.m_GameObject);
            if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
            go.m_Transform.m_Parent = null;
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
                c.OnDestroyedByEngine();
            }
            go.m_Destroyed = true;
            s_Objects.Remove(go);
        }

        static void ProcessDestroyQueue()
        {
            var due = s_DestroyQueue.Where(d => d.at <= Time.time).ToList();
            s_DestroyQueue.RemoveAll(d => d.at <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
        }

        // ---- resources ----

        /// <summary>Registers an asset under a Resources path (such as "IAP/Pack1").</summary>
        public static void RegisterResource(string path, Object asset)
        {
            s_Resources.Add((path, asset));
        }

        // ---- messages ----

        internal static void CallMessage(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Messages.Find(mb.GetType(), name, args.Length);
            if (m == null) return;
            Messages.Call(mb, m, m.GetParameters().Length == 0 ? null : args);
        }

        static void Broadcast(string name, Func<MonoBehaviour, bool> when, params object[] args)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (!mb.m_Destroyed && when(mb) && mb.m_GameObject.activeInHierarchy)
                    CallMessage(mb, name, args);
        }

        // ---- the frame ----

        /// <summary>Runs one frame of FrameStep game time.</summary>
        public static void Step()
        {
            // Each frame advances by the fixed FrameStep, whereas the Unity player advances by the
            // measured length of the previous frame.
            Time.BeginFrame(FrameStep);
            Input.BeginFrame();
            RunStarts();
            Time.s_FixedAccumulator += Time.deltaTime;
            while (Time.s_FixedAccumulator >= Time.fixedDeltaTime && Time.timeScale > 0)
            {
                Time.s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.FixedStep();
                Time.s_InFixed = true;
                Broadcast("FixedUpdate", mb => mb.m_Started && mb.m_Enabled);
                Physics.Simulate();
                Time.s_InFixed = false;
            }
            Input.SendMouseEvents();
            RunStarts();
            Broadcast("Update", mb => mb.m_Started && mb.m_Enabled);
            RunInvokes();
            ResumeCoroutines(Phase.AfterUpdate);
            foreach (Component c in Live<Component>())
                if (c is ITick t && !c.m_Destroyed) t.Tick();
            Broadcast("LateUpdate", mb => mb.m_Started && mb.m_Enabled);
            // End-of-frame coroutines resume right after LateUpdate because nothing is rendered in
            // between, whereas in Unity they resume after the frame has been rendered.
            ResumeCoroutines(Phase.EndOfFrame);
            // Objects queued by ScheduleDestroy with no delay are removed only here, after the
            // end-of-frame coroutines, so those coroutines still see them; Unity removes destroyed
            // objects after the Update loop and before rendering, so its WaitForEndOfFrame
            // coroutines no longer see them.
            ProcessDestroyQueue();
            ProcessLoads();
            Input.EndFrame();
        }

        /// <summary>Runs frames for that much game time (unscaled), stopping early if the game quits.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        static void RunStarts()
        {
            for (int guard = 0; guard < 100 && s_StartQueue.Count > 0; guard++)
            {
                List<MonoBehaviour> queue = s_StartQueue;
                s_StartQueue = new List<MonoBehaviour>();
                bool ran = false;
                foreach (MonoBehaviour mb in queue)
                {
                    if (mb.m_Destroyed || mb.m_Started) continue;
                    if (!mb.isActiveAndEnabled || !IsLoaded(mb.m_GameObject)) { s_StartQueue.Add(mb); continue; }
                    mb.m_Started = true;
                    mb.m_StartPending = false;
                    ran = true;
                    CallMessage(mb, "Start");
                }
                if (!ran) break;
            }
        }

        /// <summary>The scripts of the loaded scenes that have something waiting (Invokes, coroutines), in creation order.</summary>
        static List<MonoBehaviour> Waiting(Func<MonoBehaviour, bool> waits)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in s_Objects)
                if (IsLoaded(g))
                    foreach (Component c in g.m_Components)
                        if (c is MonoBehaviour mb && waits(mb)) list.Add(mb);
            return list;
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Waiting(m => m.m_Invokes.Count > 0))
            {
                foreach (MonoBehaviour.Invocation inv in mb.m_Invokes.ToList())
                {
                    if (mb.m_Destroyed || inv.at > Time.time || !mb.m_Invokes.Contains(inv)) continue;
                    if (inv.rate > 0) inv.at += inv.rate;
                    else mb.m_Invokes.Remove(inv);
                    CallMessage(mb, inv.method);
                }
            }
        }

        static void ResumeCoroutines(Phase phase)
        {
            foreach (MonoBehaviour mb in Waiting(m => m.m_Coroutines.Count > 0))
                foreach (Coroutine co in mb.m_Coroutines.ToList())
                    if (co.Ready(phase)) co.Advance();
        }

        /// <summary>The game's quit: OnApplicationQuit to every live script, then the saves are written.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", mb => true);
            PlayerPrefs.Save();
        }
    }

    /// <summary>A loaded scene.</summary>
    internal sealed class SceneData
    {
        public readonly string name;
        public readonly int handle;
        public bool loaded = true;

        public SceneData(string name, int handle)
        {
            this.name = name;
            this.handle = handle;
        }

        public Scene Handle { get { return new Scene(this); } }
    }
}
