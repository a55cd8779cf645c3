// Stand-in for UnityEngine's AnimationClip, legacy Animation/AnimationState and Animator (headless engine stand-in: no transform curves, only SetCurve on a script's field or property; states keep a time the frame loop advances).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public AnimationClip() { }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }

        /// <summary>Seconds; settable in the stand-in (there are no curves to measure).</summary>
        public float length { get; set; } = 1f;
        internal List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
        internal List<(string path, Type type, string name, AnimationCurve curve)> m_Curves = new List<(string, Type, string, AnimationCurve)>();
        /// <summary>Animates a field or property of a component on the object at relativePath (bools: value above 0.5).</summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            m_Curves.RemoveAll(c => c.path == relativePath && c.type == type && c.name == propertyName);
            if (curve != null) m_Curves.Add((relativePath, type, propertyName, curve));
        }
        internal void Sample(GameObject go, float time)
        {
            foreach (var c in m_Curves)
            {
                Transform t = string.IsNullOrEmpty(c.path) ? go.transform : go.transform.Find(c.path);
                Component target = t != null ? t.GetComponent(c.type) : null;
                if (target == null) continue;
                float v = c.curve.Evaluate(time);
                var f = c.type.GetField(c.name);
                var p = f == null ? c.type.GetProperty(c.name) : null;
                Type vt = f != null ? f.FieldType : p?.PropertyType;
                object value = vt == typeof(bool) ? v > 0.5f : vt == typeof(int) ? (object)(int)v : v;
                if (f != null) f.SetValue(target, value); else p?.SetValue(target, value);
            }
        }
    }

    /// <summary>A function that a clip calls on its object at a time of its playback.</summary>
    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }

        internal void Send(GameObject go) { go.SendMessage(functionName, null, SendMessageOptions.DontRequireReceiver); }
    }

    /// <summary>A reference to engine-owned data: false once the data is gone, like a destroyed Object.</summary>
    public abstract class TrackedReference
    {
        internal virtual bool IsAlive { get { return true; } }

        public static implicit operator bool(TrackedReference exists) { return !ReferenceEquals(exists, null) && exists.IsAlive; }
    }

    public sealed class AnimationState : TrackedReference
    {
        internal Animation m_Owner;
        internal bool m_Playing;
        internal float m_Time;

        internal AnimationState(Animation owner, string name, AnimationClip clip)
        {
            m_Owner = owner;
            this.name = name;
            this.clip = clip;
        }

        internal override bool IsAlive { get { return m_Owner != null && m_Owner.HasState(this); } }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time { get { return m_Time; } set { m_Time = value; } }
    }

    /// <summary>Legacy animation: named states over clips; Play/Stop/IsPlaying and states whose time the frame loop advances.</summary>
    public sealed class Animation : Behaviour, ITick
    {
        [Serializable]
        internal class ClipEntry
        {
            public string name;
            public AnimationClip clip;
            public ClipEntry() { }
        }

        AnimationClip m_Clip;
        List<ClipEntry> m_Clips = new List<ClipEntry>();
        public bool playAutomatically { get; set; } = true;
        [NonSerialized] List<AnimationState> m_States;

        /// <summary>The default clip (Play() plays it); it belongs to the clip list under its own name.</summary>
        public AnimationClip clip
        {
            get { return m_Clip; }
            set
            {
                m_Clip = value;
                if (value != null && !m_Clips.Any(e => e.clip == value)) m_Clips.Add(new ClipEntry { name = value.name, clip = value });
            }
        }

        List<AnimationState> States
        {
            get
            {
                if (m_States == null) m_States = new List<AnimationState>();
                if (m_Clip != null && !m_Clips.Any(e => e.clip == m_Clip)) m_Clips.Add(new ClipEntry { name = m_Clip.name, clip = m_Clip });
                m_States.RemoveAll(s => !m_Clips.Any(e => e.name == s.name && e.clip == s.clip));
                foreach (ClipEntry e in m_Clips)
                    if (e.clip != null && !m_States.Any(s => s.name == e.name))
                        m_States.Add(new AnimationState(this, e.name, e.clip));
                return m_States;
            }
        }

        internal bool HasState(AnimationState s) { return !m_Destroyed && m_States != null && m_States.Exists(x => ReferenceEquals(x, s)) && m_Clips.Any(e => e.name == s.name && e.clip == s.clip); }

        public AnimationState this[string name] { get { return name == null ? null : States.FirstOrDefault(s => s.name == name); } }

        // ---- clips ----

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) throw new NullReferenceException("clip is null");
            m_Clips.RemoveAll(e => e.name == newName);
            m_Clips.Add(new ClipEntry { name = newName, clip = clip });
        }
        public AnimationClip GetClip(string name) { return m_Clips.FirstOrDefault(e => e.name == name)?.clip; }

        // ---- playing ----

        public bool isPlaying { get { return States.Any(s => s.m_Playing); } }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.m_Playing;
        }

        AnimationState DefaultState { get { return m_Clip == null ? null : States.FirstOrDefault(s => s.clip == m_Clip && s.name == m_Clip.name) ?? States.FirstOrDefault(s => s.clip == m_Clip); } }

        public bool Play() { return PlayState(DefaultState); }
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) Debug.LogWarning("The AnimationState '" + animation + "' could not be played because it couldn't be found!");
            return PlayState(s);
        }

        /// <summary>Stops the others (all states are on one layer) and plays the state; one already playing is not rewound, as in Unity.</summary>
        bool PlayState(AnimationState state)
        {
            if (state == null) return false;
            foreach (AnimationState s in States)
                if (!ReferenceEquals(s, state)) StopState(s);
            if (!state.m_Playing) state.m_Playing = true;
            return true;
        }

        static void StopState(AnimationState s)
        {
            s.m_Playing = false;
            s.m_Time = 0f;
        }

        /// <summary>Stops every state and rewinds it, as Unity's Stop does.</summary>
        public void Stop()
        {
            foreach (AnimationState s in States) StopState(s);
        }

        internal override void OnEngineEnable()
        {
            if (playAutomatically && m_Clip != null) Play();
        }

        internal override void OnEngineDisable() { Stop(); }

        void ITick.Tick()
        {
            if (!isActiveAndEnabled || m_States == null) return;
            float dt = Time.deltaTime;
            foreach (AnimationState s in States.ToList())
            {
                if (!s.m_Playing) continue;
                float before = s.m_Time;
                s.m_Time += dt;
                // The clip's events are sent to this object as playback passes their time.
                if (s.clip != null)
                    foreach (AnimationEvent e in s.clip.m_Events.ToList())
                        if (e.time > before && e.time <= s.m_Time || before == 0 && e.time == 0)
                            e.Send(gameObject);
                s.clip?.Sample(gameObject, Mathf.Min(s.m_Time, s.length));
                if (s.m_Time >= s.length) StopState(s);
            }
        }
    }

    // ---- Mecanim ----

    /// <summary>What the start can tell about a state: its length.</summary>
    [Serializable]
    internal class AnimatorStateDef
    {
        public float length = 1f;
        public AnimatorStateDef() { }
    }

    public class RuntimeAnimatorController : Object
    {
        internal Dictionary<string, AnimatorStateDef> m_States = new Dictionary<string, AnimatorStateDef>();

        public RuntimeAnimatorController() { }
        public int layerCount { get; set; } = 1;

        // The controller's state machine, as its asset holds it: the clip a state plays (whose events fire on the
        // Animator's object) and the transitions between states.
        internal Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        internal List<AnimatorTransitionDef> m_Transitions = new List<AnimatorTransitionDef>();
        internal Dictionary<int, string> m_Defaults = new Dictionary<int, string>();

        /// <summary>The state that the layer enters when the Animator starts (its entry).</summary>
        public void SetDefaultState(string stateName, int layer = 0) { m_Defaults[layer] = stateName; }

        /// <summary>The clip the state plays; the state lasts as long as the clip (a state without one lasts 1 s).</summary>
        public void SetStateClip(string stateName, AnimationClip clip)
        {
            m_Clips[stateName] = clip;
            m_States[stateName] = new AnimatorStateDef { length = clip.length };
        }

        /// <summary>From a state (null: any state) to another when the parameter (bool, int, trigger) equals the value.</summary>
        public void AddTransition(string fromState, string toState, string parameter, float value, int layer = 0)
        {
            m_Transitions.Add(new AnimatorTransitionDef { from = fromState, to = toState, parameter = Animator.StringToHash(parameter), value = value, layer = layer });
        }

        /// <summary>From a state to another once the state has played to its end.</summary>
        public void AddExitTransition(string fromState, string toState, int layer = 0)
        {
            m_Transitions.Add(new AnimatorTransitionDef { from = fromState, to = toState, exit = true, layer = layer });
        }
    }

    [Serializable]
    internal class AnimatorTransitionDef
    {
        public string from, to;
        public int parameter, layer;
        public float value;
        public bool exit;
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        int m_FullPath;
        float m_NormalizedTime;

        internal AnimatorStateInfo(string name, int layer, float normalizedTime)
        {
            m_Name = name;
            m_FullPath = Animator.StringToHash(Animator.LayerName(layer) + "." + name);
            m_NormalizedTime = normalizedTime;
        }

        /// <summary>True for the state's own name, or a path ending in "." and its name, or their hashes.</summary>
        public bool IsName(string name)
        {
            if (m_Name == null || name == null) return false;
            if (name == m_Name || name.EndsWith("." + m_Name, StringComparison.Ordinal)) return true;
            int h = Animator.StringToHash(name);
            return h == m_FullPath;
        }
        public float normalizedTime { get { return m_NormalizedTime; } }
    }

    /// <summary>
    /// Mecanim without its state machine: parameters are stored; Play sets the current state of a layer,
    /// whose time the frame loop advances; normalizedTime is that time over the state's length (1 s unless the
    /// controller gave the state a clip). No transitions happen by themselves.
    /// </summary>
    public class Animator : Behaviour, ITick
    {
        internal sealed class LayerState
        {
            public string name;
            public int hash;
            public float time;
        }

        RuntimeAnimatorController m_Controller;

        [NonSerialized] Dictionary<int, float> m_Floats;
        [NonSerialized] Dictionary<int, int> m_Ints;
        [NonSerialized] Dictionary<int, bool> m_Bools;
        [NonSerialized] Dictionary<int, LayerState> m_Layers;

        static readonly Dictionary<int, string> s_HashNames = new Dictionary<int, string>();

        /// <summary>FNV-1a of the UTF-8 bytes: the same name always gives the same int.</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261u;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
                h = (h ^ b) * 16777619u;
            int id = (int)h;
            lock (s_HashNames) s_HashNames[id] = name ?? "";
            return id;
        }

        internal static string LayerName(int layer) { return layer == 0 ? "Base Layer" : "Layer " + layer; }
        static string NameOf(int hash) { lock (s_HashNames) return s_HashNames.TryGetValue(hash, out string n) ? n : "#" + hash; }

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }

        AnimatorStateDef Def(string state)
        {
            if (state != null && m_Controller != null && m_Controller.m_States.TryGetValue(state, out AnimatorStateDef d)) return d;
            return new AnimatorStateDef();
        }

        Dictionary<int, float> Floats { get { return m_Floats ?? (m_Floats = new Dictionary<int, float>()); } }
        Dictionary<int, int> Ints { get { return m_Ints ?? (m_Ints = new Dictionary<int, int>()); } }
        Dictionary<int, bool> Bools { get { return m_Bools ?? (m_Bools = new Dictionary<int, bool>()); } }
        Dictionary<int, LayerState> Layers { get { return m_Layers ?? (m_Layers = new Dictionary<int, LayerState>()); } }

        // ---- parameters ----

        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { Floats[id] = value; }
        public float GetFloat(int id) { return Floats.TryGetValue(id, out float v) ? v : 0f; }

        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value) { Ints[id] = value; }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { Bools[id] = value; }
        public bool GetBool(int id) { return Bools.TryGetValue(id, out bool v) && v; }

        /// <summary>A trigger stays set until ResetTrigger: there is no state machine to consume it.</summary>
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { Bools[id] = true; }
        public void Play(string stateName, int layer) { Enter(stateName, StringToHash(stateName), layer, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Enter(NameOf(stateNameHash), stateNameHash, layer, float.NegativeInfinity); }

        /// <summary>Makes the state current on the layer (-1 means 0). Without a normalized time, a state that is
        /// already current goes on, as in Unity; otherwise it starts at that point.</summary>
        void Enter(string name, int hash, int layer, float normalizedTime)
        {
            if (layer < 0) layer = 0;
            bool keep = float.IsNegativeInfinity(normalizedTime);
            if (keep && Layers.TryGetValue(layer, out LayerState cur) && cur.hash == hash) return;
            Layers[layer] = new LayerState { name = name, hash = hash, time = keep ? 0f : normalizedTime * Def(name).length };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!Layers.TryGetValue(layerIndex, out LayerState s)) return default(AnimatorStateInfo);
            AnimatorStateDef d = Def(s.name);
            float len = d.length > 0 ? d.length : 1f;
            return new AnimatorStateInfo(s.name, layerIndex, s.time / len);
        }

        /// <summary>Advances the current states by that much time.</summary>
        public void Update(float deltaTime)
        {
            if (m_Controller != null)
                foreach (KeyValuePair<int, string> entry in m_Controller.m_Defaults)
                    if (!Layers.ContainsKey(entry.Key)) Enter(entry.Value, StringToHash(entry.Value), entry.Key, 0f);
            if (m_Layers == null) return;
            foreach (KeyValuePair<int, LayerState> layer in m_Layers.ToList())
            {
                LayerState s = layer.Value;
                float before = s.time;
                s.time += deltaTime;
                if (m_Controller == null) continue;
                if (m_Controller.m_Clips.TryGetValue(s.name, out AnimationClip clip))
                    foreach (AnimationEvent e in clip.m_Events)
                        if (e.time > before && e.time <= s.time || before == 0 && e.time == 0)
                            e.Send(gameObject);
                if (m_Layers == null || m_Layers[layer.Key] != s) continue;
                foreach (AnimatorTransitionDef t in m_Controller.m_Transitions)
                {
                    if (t.layer != layer.Key || t.to == s.name || (t.from != null && t.from != s.name)) continue;
                    bool go = t.exit ? s.time >= Def(s.name).length : Ints.TryGetValue(t.parameter, out int i) ? i == (int)t.value : GetBool(t.parameter) == (t.value != 0);
                    if (!go) continue;
                    Enter(t.to, StringToHash(t.to), layer.Key, 0f);
                    break;
                }
            }
        }
        /// <summary>Nothing is recorded, so there is no playback to stop.</summary>
        public void StopPlayback() { }

        // ---- look-at: no bones to turn ----

        public void SetLookAtPosition(Vector3 lookAtPosition) { }
        public void SetLookAtWeight(float weight) { }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }

        /// <summary>Unity 5 resets an Animator's states and parameters when it is disabled or its object deactivated.</summary>
        internal override void OnEngineDisable()
        {
            m_Layers = null;
            m_Floats = null;
            m_Ints = null;
            m_Bools = null;
        }

        void ITick.Tick()
        {
            if (!isActiveAndEnabled) return;
            Update(Time.deltaTime);
        }
    }
}
