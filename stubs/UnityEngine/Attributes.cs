// Stand-ins for UnityEngine's script attributes (headless engine stand-in); only RequireComponent and
// SerializeField change what the engine does.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class PropertyAttribute : Attribute { }

    // Inspector decorations: there is no inspector, so nothing keeps their text.
    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public sealed class TextAreaAttribute : PropertyAttribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;
        /// <summary>
        /// Takes one type only; Unity's RequireComponent also has constructors for two and three
        /// types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class MissingComponentException : Exception
    {
        /// <summary>
        /// Only a parameterless constructor here; Unity's also takes a message.
        /// </summary>
        public MissingComponentException() { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
    }

    public class UnassignedReferenceException : Exception
    {
        public UnassignedReferenceException() { }
    }
}
