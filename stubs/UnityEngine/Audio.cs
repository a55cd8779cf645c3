// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener (headless engine stand-in: state holders, no sound; a source plays for its clip's length).
using System;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public sealed class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }

        /// <summary>Seconds; settable in the stand-in (the start makes the clips).</summary>
        public float length { get; set; } = 1f;
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
        public int samples { get { return (int)(length * frequency); } }
        public bool isReadyToPlay { get { return true; } }
        public bool preloadAudioData { get { return true; } }
        public bool LoadAudioData() { return true; }
        public bool UnloadAudioData() { return true; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, channels = channels, frequency = frequency, length = frequency > 0 ? lengthSamples / (float)frequency : 0f };
        }
    }

    /// <summary>Plays a clip for its length of (unscaled, as Unity's audio ignores Time.timeScale) time, times the pitch.</summary>
    public sealed class AudioSource : Behaviour, ITick
    {
        public AudioClip clip { get; set; }
        float m_Volume = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        public int priority { get; set; } = 128;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float dopplerLevel { get; set; } = 1f;
        public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool bypassEffects { get; set; }

        [NonSerialized] bool m_Playing, m_Paused;
        [NonSerialized] float m_Time, m_Delay;
        [NonSerialized] List<float> m_OneShots;
        /// <summary>For tests: the last clip that Play or PlayOneShot started, and how many were started.</summary>
        [NonSerialized] internal AudioClip m_LastPlayed;
        [NonSerialized] internal int m_PlayCount;

        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

        List<float> OneShots { get { return m_OneShots ?? (m_OneShots = new List<float>()); } }

        public bool isPlaying { get { return !m_Paused && (m_Playing || OneShots.Count > 0); } }

        public float time
        {
            get { return m_Time; }
            set { m_Time = clip == null ? 0f : Mathf.Clamp(value, 0f, clip.length); }
        }

        public int timeSamples
        {
            get { return clip == null ? 0 : (int)(m_Time * clip.frequency); }
            set { if (clip != null) time = value / (float)clip.frequency; }
        }

        public void Play()
        {
            if (clip == null) return;
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            m_Playing = true;
            m_Paused = false;
            m_Time = 0f;
            m_Delay = 0f;
            m_LastPlayed = clip;
            m_PlayCount++;
        }

        public void Play(ulong delay) { Play(); m_Delay = delay / 44100f; }
        public void PlayDelayed(float delay) { Play(); m_Delay = Math.Max(0f, delay); }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            OneShots.Add(clip.length);
            m_LastPlayed = clip;
            m_PlayCount++;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
            m_Delay = 0f;
            OneShots.Clear();
        }

        public void Pause() { m_Paused = true; }
        public void UnPause() { m_Paused = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip == null) return;
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Destroy(go, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
        }

        internal override void OnEngineEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        internal override void OnEngineDisable() { Stop(); }

        void ITick.Tick()
        {
            if (!isActiveAndEnabled || m_Paused) return;
            if (AudioListener.pause && !ignoreListenerPause) return;
            float step = Time.unscaledDeltaTime;
            float dt = step * Math.Abs(pitch);
            if (m_Playing)
            {
                if (m_Delay > 0f) m_Delay -= step;
                else if (clip == null) { m_Playing = false; m_Time = 0f; }
                else
                {
                    m_Time += dt;
                    if (m_Time >= clip.length)
                    {
                        if (loop && clip.length > 0f) m_Time %= clip.length;
                        else { m_Playing = false; m_Time = 0f; }
                    }
                }
            }
            List<float> shots = OneShots;
            for (int i = shots.Count - 1; i >= 0; i--)
            {
                shots[i] -= dt;
                if (shots[i] <= 0f) shots.RemoveAt(i);
            }
        }
    }

    public sealed class AudioListener : Behaviour
    {
        static float s_Volume = 1f;
        public static bool pause { get; set; }
        public static float volume { get { return s_Volume; } set { s_Volume = Mathf.Clamp01(value); } }

        /// <summary>For Engine.Reset: not paused, full volume, as at launch.</summary>
        internal static void ResetStandIn() { pause = false; s_Volume = 1f; }
    }
}
