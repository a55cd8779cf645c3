// Stand-in for UnityEngine.MonoBehaviour (headless engine stand-in): coroutines, Invoke and the
// life-cycle state that the frame loop (Headless/Engine.cs) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Headless;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_EnableCalled, m_StartPending;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<Invocation> m_Invokes = new List<Invocation>();

        public MonoBehaviour() { }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy || m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            m_Coroutines.Add(c);
            c.Advance();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value != null ? 1 : 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            if (!(r is IEnumerator e)) return null;
            Coroutine c = StartCoroutine(e);
            if (c != null) c.m_MethodName = methodName;
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_Coroutines.ToList())
                if (c.m_MethodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_Coroutines.ToList()) c.Stop();
        }

        /// <summary>
        /// The repeat rate is stored without a check, so zero or a negative rate is accepted here,
        /// while Unity throws an exception when the rate is not above a small minimum.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_Invokes.Add(new Invocation { method = methodName, at = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(i => i.method == methodName); }

        internal class Invocation
        {
            public string method;
            public float at;
            public float rate;
        }
    }
}

namespace UnityEngine.Headless
{
    /// <summary>Finds and calls the methods that the engine calls by name (messages, life-cycle, Invoke).</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A method of that name with at most <paramref name="maxArgs"/> parameters, searched up the type's bases.</summary>
        public static MethodInfo Find(Type type, string name, int maxArgs)
        {
            var key = (type, name, maxArgs);
            if (s_Cache.TryGetValue(key, out MethodInfo m)) return m;
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n > maxArgs) continue;
                    if (m == null || n > m.GetParameters().Length) m = mi;
                }
                if (m != null) break;
            }
            s_Cache[key] = m;
            return m;
        }

        /// <summary>Calls the named method with the value if it takes one; exceptions are logged, as the engine does.</summary>
        public static bool Send(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name, 1);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            Call(mb, m, args);
            return true;
        }

        public static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(mb, args);
                if (r is IEnumerator e && m.ReturnType == typeof(IEnumerator) && mb.m_GameObject.activeInHierarchy)
                    mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
                return null;
            }
            catch (ArgumentException ex)
            {
                Debug.LogException(ex);
                return null;
            }
        }
    }
}
