// Stand-in for the engine's Java bridge (UnityEngine.AndroidJavaObject / AndroidJavaClass): there is no Java VM here,
// so the object stands for the phone: every call it receives prints one line (class, method, arguments); a call
// returning an object gives a new stand-in for the result, a string gives the call's description, a number 0.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static int s_NextId;

        internal readonly string m_ClassName;
        internal readonly string m_Label;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            m_Label = className + "#" + (++s_NextId);
            Record("new " + className + "(" + FormatArgs(args) + ") -> " + m_Label);
        }

        /// <summary>A class reference (AndroidJavaClass) or a value returned by a call; nothing is printed.</summary>
        internal AndroidJavaObject(string className, string label, bool silent)
        {
            m_ClassName = className;
            m_Label = label;
        }

        public void Call(string methodName, params object[] args) { Invoke<object>(m_Label, methodName, args, false); }
        public T Call<T>(string methodName, params object[] args) { return Invoke<T>(m_Label, methodName, args, true); }
        public T CallStatic<T>(string methodName, params object[] args) { return Invoke<T>(m_ClassName, methodName, args, true); }
        public T GetStatic<T>(string fieldName) { return Field<T>(m_ClassName, fieldName); }

        public void Dispose() { }

        public override string ToString() { return m_Label; }

        static T Invoke<T>(string target, string method, object[] args, bool returns)
        {
            string call = target + "." + method + "(" + FormatArgs(args) + ")";
            T result = returns ? Result<T>(call, target + "." + method) : default(T);
            Record(call + (returns && result != null ? " -> " + Format(result) : ""));
            return result;
        }

        static T Field<T>(string target, string field)
        {
            string desc = target + "." + field;
            T result = Result<T>(desc, desc);
            Record("get " + desc + " -> " + Format(result));
            return result;
        }

        static T Result<T>(string description, string resultName)
        {
            Type t = typeof(T);
            if (typeof(AndroidJavaObject).IsAssignableFrom(t))
            {
                // The class of a returned object is unknown here; the stand-in is named after the call that made it.
                string label = "<" + resultName + ">#" + (++s_NextId);
                return (T)(object)(t == typeof(AndroidJavaClass) ? new AndroidJavaClass(resultName, label) : new AndroidJavaObject("java.lang.Object", label, true));
            }
            if (t == typeof(string)) return (T)(object)description;
            return default(T);
        }

        static void Record(string line)
        {
            Console.WriteLine("[AndroidJava] " + line);
        }

        static string FormatArgs(object[] args)
        {
            return args == null ? "" : string.Join(", ", args.Select(Format));
        }

        static string Format(object v)
        {
            switch (v)
            {
                case null: return "null";
                case string s: return "\"" + s + "\"";
                case AndroidJavaObject o: return o.m_Label;
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return v.ToString();
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, className, true) { }
        internal AndroidJavaClass(string className, string label) : base(className, label, true) { }
    }
}
