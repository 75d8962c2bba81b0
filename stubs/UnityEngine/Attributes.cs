// Stand-in for Unity's UnityEngine script attributes (the engine is not rebuilt): inspector and component markers.
using System;

namespace UnityEngine
{
    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
        public RequireComponent(Type t, Type t1, Type t2) { m_Type0 = t; m_Type1 = t1; m_Type2 = t2; }
    }
    /// <summary>
    /// The Tooltip, Header, Range, Space and ContextMenuItem constructors here drop their
    /// arguments; Unity's attributes keep them in public fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class ContextMenuItemAttribute : Attribute { public ContextMenuItemAttribute(string name, string function) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
