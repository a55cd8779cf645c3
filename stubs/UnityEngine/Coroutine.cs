// Stand-in for UnityEngine's coroutine types (Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame,
// AsyncOperation, CustomYieldInstruction); the frame loop (Headless/Engine.cs) resumes them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    /// <summary>
    /// Unity's AsyncOperation also reports progress, allowSceneActivation and a completed event;
    /// here there is only isDone, which stays false until Complete is called.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        public bool isDone { get { return m_IsDone; } }
        internal void Complete() { m_IsDone = true; }
    }

    /// <summary>A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal string m_MethodName;
        internal bool m_Done;
        object m_Wait;
        float m_WaitUntil;
        int m_YieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
            m_Owner.m_Coroutines.Remove(this);
        }

        /// <summary>Whether the coroutine may resume in the given phase of the frame.</summary>
        internal bool Ready(Engine.Phase phase)
        {
            if (m_Done) return false;
            if (phase == Engine.Phase.AfterUpdate && Time.frameCount <= m_YieldFrame) return false;
            switch (m_Wait)
            {
                case null: return phase == Engine.Phase.AfterUpdate;
                case WaitForSeconds _: return phase == Engine.Phase.AfterUpdate && Time.time >= m_WaitUntil;
                case WaitForEndOfFrame _: return phase == Engine.Phase.EndOfFrame;
                case Coroutine c: return phase == Engine.Phase.AfterUpdate && c.m_Done;
                case AsyncOperation a: return phase == Engine.Phase.AfterUpdate && a.isDone;
                case CustomYieldInstruction y: return phase == Engine.Phase.AfterUpdate && !y.keepWaiting;
                default: return phase == Engine.Phase.AfterUpdate;
            }
        }

        /// <summary>Runs the coroutine until its next yield.</summary>
        internal void Advance()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0) { Stop(); return; }
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Stop();
                    return;
                }
                if (m_Done) return;
                if (!more) { m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = y;
                m_YieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) m_WaitUntil = Time.time + w.m_Seconds;
                return;
            }
        }
    }
}
