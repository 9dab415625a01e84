using System;

namespace Vallator.Core
{
    /// <summary>
    /// Translates between the members of an enum and the texts shown for them (one text a member, in declaration order).
    /// </summary>
    public class EnumHelper
    {
        private readonly Type enumType;
        private readonly Array values;
        private readonly string[] displayStrings;

        public EnumHelper(Type enumType, string[] displayStrings)
        {
            this.enumType = enumType;
            this.values = Enum.GetValues(enumType);
            this.displayStrings = displayStrings;
        }

        public string[] DisplayStrings
        {
            get { return displayStrings; }
        }

        public object GetInternalValueFromDisplayText(string displayText)
        {
            int index = Array.IndexOf(displayStrings, displayText);
            if (index < 0 || index >= values.Length)
                throw new ArgumentException("Unknown display text: " + displayText, "displayText");
            return values.GetValue(index);
        }

        public int GetIndexFromInternalValue(object value)
        {
            int index = Array.IndexOf(values, Enum.ToObject(enumType, value));
            if (index < 0 || index >= displayStrings.Length)
                throw new ArgumentException("No display text for value: " + value, "value");
            return index;
        }

        public static object GetInternalValueFromText(Type enumType, string text)
        {
            return Enum.Parse(enumType, text.Trim());
        }
    }
}
