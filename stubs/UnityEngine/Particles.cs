// Stand-in for UnityEngine.ParticleSystem (headless engine stand-in: nothing drawn; it counts the particles it would have and plays for its duration).
using System;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    public sealed class ParticleSystem : Component, ITick
    {
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public float playbackSpeed { get; set; } = 1f;

        [NonSerialized] bool m_Playing, m_Paused, m_Emitting;
        [NonSerialized] float m_Time, m_EmitCarry;
        [NonSerialized] List<float> m_Particles;
        // The last frame the system was seen on an active object: seeing it again after a gap is an activation.
        [NonSerialized] int m_SeenFrame = int.MinValue;

        List<float> Particles { get { return m_Particles ?? (m_Particles = new List<float>()); } }

        /// <summary>Play on Awake: Unity plays the system when its object becomes active; headless that is noticed
        /// the first time the system is touched (or ticked) after the object turned active.</summary>
        void Notice()
        {
            if (gameObject == null || !gameObject.activeInHierarchy) return;
            int frame = Time.frameCount;
            bool activated = m_SeenFrame < frame - 1;
            m_SeenFrame = frame;
            if (activated && playOnAwake) Start(false);
        }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren) return new[] { this };
            return GetComponentsInChildren<ParticleSystem>(true);
        }

        void Start(bool restartWhenPlaying)
        {
            if (m_Playing && !m_Paused && !restartWhenPlaying) return;
            if (!m_Paused) { m_Time = 0f; m_EmitCarry = 0f; }
            m_Playing = true;
            m_Paused = false;
            m_Emitting = true;
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) { ps.Notice(); ps.Start(false); } }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Notice();
                ps.m_Playing = false;
                ps.m_Paused = false;
                ps.m_Emitting = false;
                ps.m_Time = 0f;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.Particles.Clear();
            }
        }

        void Advance(float dt)
        {
            List<float> parts = Particles;
            for (int i = parts.Count - 1; i >= 0; i--)
            {
                parts[i] -= dt;
                if (parts[i] <= 0f) parts.RemoveAt(i);
            }
            if (!m_Playing || m_Paused) return;
            float before = m_Time;
            m_Time += dt;
            if (m_Emitting && enableEmission && m_Time > startDelay)
            {
                m_EmitCarry += emissionRate * Math.Min(dt, m_Time - startDelay);
                int n = (int)m_EmitCarry;
                m_EmitCarry -= n;
                for (int i = 0; i < n && parts.Count < maxParticles; i++) parts.Add(startLifetime);
            }
            if (m_Time >= startDelay + duration)
            {
                if (loop) m_Time = startDelay + (m_Time - startDelay) % Math.Max(1e-6f, duration);
                else
                {
                    m_Emitting = false;
                    if (parts.Count == 0) { m_Playing = false; m_Time = 0f; }
                }
            }
        }

        void ITick.Tick()
        {
            Notice();
            Advance(Time.deltaTime * playbackSpeed);
        }
    }
}
