// Stands in for the MyBox package's inspector attributes: at run time they hold their arguments and do nothing.
using System;

namespace MyBox
{
    /// <summary>
    /// Derives from Attribute, not PropertyAttribute as in MyBox, so no property drawer can match
    /// it; Separator below is the same.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class ConditionalFieldAttribute : Attribute
    {
        public readonly string FieldToCheck;
        public readonly bool Inverse;
        public readonly object[] CompareValues;

        public ConditionalFieldAttribute(string fieldToCheck, bool inverse = false, params object[] compareValues)
        {
            FieldToCheck = fieldToCheck;
            Inverse = inverse;
            CompareValues = compareValues;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SeparatorAttribute : Attribute
    {
        public readonly string Title;
        public readonly bool WithOffset;

        public SeparatorAttribute(string title = "", bool withOffset = false)
        {
            Title = title;
            WithOffset = withOffset;
        }
    }

    public enum ButtonMethodDrawOrder { BeforeInspector, AfterInspector }

    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonMethodAttribute : Attribute
    {
        public readonly ButtonMethodDrawOrder DrawOrder;

        public ButtonMethodAttribute(ButtonMethodDrawOrder drawOrder = ButtonMethodDrawOrder.AfterInspector)
        {
            DrawOrder = drawOrder;
        }
    }
}
