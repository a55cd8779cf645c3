// Stand-in for UnityEditor.Events.UnityEventTools (headless engine stand-in: how the start wires persistent listeners, as the editor's scene files would).
using System;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace UnityEditor.Events
{
    /// <summary>
    /// Only the event-defined, void, int and string forms are here; Unity's class also has float,
    /// bool and object forms and methods to remove listeners.
    /// </summary>
    public static class UnityEventTools
    {
        static Object Target(Delegate call)
        {
            if (call == null) throw new ArgumentNullException("call");
            if (!(call.Target is Object target))
                throw new ArgumentException("Could not register callback " + call.Method.Name + ": its target is not a UnityEngine.Object (a lambda or a static method can't be a persistent listener).");
            return target;
        }

        static void Add(UnityEventBase ev, Delegate call, PersistentListenerMode mode, object argument)
        {
            ev.AddPersistent(Target(call), call.Method.Name, mode, argument);
        }

        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call) { Add(unityEvent, call, PersistentListenerMode.EventDefined, null); }
        public static void AddPersistentListener<T0>(UnityEvent<T0> unityEvent, UnityAction<T0> call) { Add(unityEvent, call, PersistentListenerMode.EventDefined, null); }
        public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call) { Add(unityEvent, call, PersistentListenerMode.Void, null); }
        public static void AddIntPersistentListener(UnityEventBase unityEvent, UnityAction<int> call, int argument) { Add(unityEvent, call, PersistentListenerMode.Int, argument); }
        public static void AddStringPersistentListener(UnityEventBase unityEvent, UnityAction<string> call, string argument) { Add(unityEvent, call, PersistentListenerMode.String, argument); }
    }
}
