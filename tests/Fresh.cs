// Starts a phone the way a new process of the start would: the game's and the start's static fields back at their
// starting values, the engine reset, the saves in a data folder (a new one, or the same one to restart on them).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the engine is one static world

namespace Tests
{
    public static class Fresh
    {
        static readonly Assembly[] s_Assemblies = { typeof(DownloadOBB).Assembly, typeof(Phone).Assembly };

        /// <summary>A new empty data folder: a fresh install.</summary>
        public static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>A phone as a new process makes it, not yet booted, on the data folder (else a new one).</summary>
        public static Phone Phone(string dataFolder = null)
        {
            ResetStatics();
            return new Phone(dataFolder ?? NewDataFolder());
        }

        /// <summary>A new phone, booted.</summary>
        public static Phone Boot(string dataFolder = null)
        {
            Phone phone = Phone(dataFolder);
            phone.Boot();
            return phone;
        }

        /// <summary>Every static field of the Game and Player assemblies back to its starting value: set to its
        /// default, then each type's static initializer run again (which sets the static readonly fields too, that
        /// refuse to be set from outside). Constants are left alone.</summary>
        public static void ResetStatics()
        {
            Type[] types = s_Assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters).ToArray();
            foreach (Type type in types)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral) continue;
                    try { f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null); }
                    catch (FieldAccessException) { } // static readonly: its initializer below sets it
                    catch (TypeInitializationException) { } // a new process would meet it too, on the type's first use
                }
            foreach (Type type in types)
            {
                if (type.TypeInitializer == null) continue;
                try { RunInitializer(type.TypeInitializer); }
                catch (Exception) { } // as above
            }
        }

        /// <summary>Runs a static initializer's body again. (On .NET 10, TypeInitializer.Invoke(null, null) does not
        /// run it again once the type is initialized: it only makes sure that the type is.)</summary>
        static void RunInitializer(ConstructorInfo initializer)
        {
            var method = new DynamicMethod("Rerun" + initializer.DeclaringType.Name, null, Type.EmptyTypes, typeof(Fresh).Module, true);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Call, initializer);
            il.Emit(OpCodes.Ret);
            ((Action)method.CreateDelegate(typeof(Action)))();
        }
    }

    /// <summary>Standard output captured while it lives: what the game prints (Debug.Log and the stand-ins).</summary>
    public sealed class Output : IDisposable
    {
        readonly TextWriter m_Previous = Console.Out;
        readonly StringWriter m_Writer = new StringWriter();

        public Output() { Console.SetOut(m_Writer); }

        public string Text { get { return m_Writer.ToString(); } }

        public void Dispose() { Console.SetOut(m_Previous); }
    }
}
