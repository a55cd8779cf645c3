// Stand-in for UnityEngine.Events.UnityAction/UnityEvent (headless engine stand-in: persistent calls by name via reflection, then runtime listeners).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Unity also has Object, Float and Bool modes; persistent calls with those fixed arguments
    /// cannot be expressed in this stub.
    /// </summary>
    public enum PersistentListenerMode { EventDefined, Void, Int, String }

    /// <summary>One inspector-wired call: a target object, a method name and, by mode, a fixed argument.</summary>
    [Serializable]
    internal class PersistentCall
    {
        public Object target;
        public string methodName;
        public PersistentListenerMode mode;
        public object argument;

        public PersistentCall() { }

        internal MethodInfo Find(Type[] eventArgs)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && !m.IsGenericMethodDefinition && Fits(m.GetParameters(), eventArgs)) return m;
            return null;
        }

        bool Fits(ParameterInfo[] ps, Type[] eventArgs)
        {
            switch (mode)
            {
                case PersistentListenerMode.Void: return ps.Length == 0;
                case PersistentListenerMode.Int: return ps.Length == 1 && ps[0].ParameterType == typeof(int);
                case PersistentListenerMode.String: return ps.Length == 1 && ps[0].ParameterType == typeof(string);
                default:
                    if (ps.Length != eventArgs.Length) return false;
                    for (int i = 0; i < ps.Length; i++)
                        if (!ps[i].ParameterType.IsAssignableFrom(eventArgs[i])) return false;
                    return true;
            }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] internal List<Delegate> m_Calls = new List<Delegate>();

        protected UnityEventBase() { }

        /// <summary>The types of the arguments that Invoke passes.</summary>
        internal abstract Type[] ArgumentTypes { get; }

        List<Delegate> Calls { get { return m_Calls ?? (m_Calls = new List<Delegate>()); } }

        protected void AddCall(Delegate d) { if (d != null) Calls.Add(d); }

        public void RemoveAllListeners() { Calls.Clear(); }

        internal void AddPersistent(Object target, string methodName, PersistentListenerMode mode, object argument)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, mode = mode, argument = argument });
        }

        /// <summary>Persistent calls first (by name on their target), then the runtime listeners, as Unity does.</summary>
        protected void InvokeAll(object[] args, Action<Delegate> callRuntime)
        {
            foreach (PersistentCall pc in m_PersistentCalls.ToList())
            {
                if (pc.target == null || string.IsNullOrEmpty(pc.methodName)) continue;
                MethodInfo m = pc.Find(ArgumentTypes);
                if (m == null)
                {
                    Debug.LogWarning("UnityEvent: no method " + pc.methodName + " on " + pc.target.GetType().Name);
                    continue;
                }
                object[] callArgs = m.GetParameters().Length == 0 ? null
                    : pc.mode == PersistentListenerMode.EventDefined ? args
                    : new[] { pc.argument };
                try { m.Invoke(m.IsStatic ? null : pc.target, callArgs); }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            }
            foreach (Delegate d in Calls.ToArray()) callRuntime(d);
        }

        public override string ToString() { return base.ToString() + " " + GetType().FullName; }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }
        internal override Type[] ArgumentTypes { get { return Type.EmptyTypes; } }
        public void AddListener(UnityAction call) { AddCall(call); }
        public void Invoke() { InvokeAll(new object[0], d => ((UnityAction)d)()); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        internal override Type[] ArgumentTypes { get { return new[] { typeof(T0) }; } }
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0)); }
    }
}
