// Stand-in for UnityEngine's enums and inspector attributes that the game names.
using System;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        HideAndDontSave = 61
    }

    public enum KeyCode
    {
        Escape = 27,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum SystemLanguage
    {
        English = 10,
        Japanese = 22,
        Korean = 23
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>
    /// The bounds are dropped, while Unity's RangeAttribute keeps them in public min and max
    /// fields, as HeaderAttribute keeps its header.
    /// </summary>
    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
