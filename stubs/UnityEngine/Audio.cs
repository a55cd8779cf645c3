// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener (headless engine stand-in: state holders, no sound; a source plays for its clip's length).
using System;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{

    public sealed class AudioClip : Object
    {
        public AudioClip() { }
        /// <summary>
        /// Unity gives AudioClip no public constructor, so clips come from AudioClip.Create or
        /// assets; here a clip is built directly from a name and a length.
        /// </summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }

        /// <summary>Seconds; settable in the stand-in (the start makes the clips).</summary>
        public float length { get; set; } = 1f;
    }

    /// <summary>Plays a clip for its length of (unscaled, as Unity's audio ignores Time.timeScale) time, times the pitch.</summary>
    public sealed class AudioSource : Behaviour, ITick
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;

        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_Time;
        [NonSerialized] List<float> m_OneShots;

        List<float> OneShots { get { return m_OneShots ?? (m_OneShots = new List<float>()); } }

        public bool isPlaying { get { return m_Playing || OneShots.Count > 0; } }

        public void Play()
        {
            if (clip == null) return;
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            m_Playing = true;
            m_Time = 0f;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            OneShots.Add(clip.length);
        }

        public void Stop()
        {
            m_Playing = false;
            m_Time = 0f;
            OneShots.Clear();
        }

        internal override void OnEngineEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        internal override void OnEngineDisable() { Stop(); }

        void ITick.Tick()
        {
            if (!isActiveAndEnabled) return;
            if (AudioListener.pause) return;
            float dt = Time.unscaledDeltaTime * Math.Abs(pitch);
            if (m_Playing)
            {
                if (clip == null) { m_Playing = false; m_Time = 0f; }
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
        public static bool pause { get; set; }

        /// <summary>For Engine.Reset: not paused, as at launch.</summary>
        internal static void ResetStandIn() { pause = false; }
    }
}
