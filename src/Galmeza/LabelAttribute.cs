using System;
using System.Reflection;

namespace Galmeza
{
    /// <summary>
    /// A display name or path for an enum member (ApiID paths, scene names, cue sheet names).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LabelAttribute : Attribute
    {
        public string Label { get; private set; }

        public LabelAttribute(string label)
        {
            Label = label;
        }

        /// <summary>The member's Label, or its name when it has none.</summary>
        public static string GetLabel(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            LabelAttribute attr = field == null ? null : field.GetCustomAttribute<LabelAttribute>();
            return attr != null ? attr.Label : value.ToString();
        }
    }
}
