/*
 * Converts a RectangleF to and from text of the form "X, Y, Width, Height" using the current
 * culture's list separator and number format. ToString writes the four values joined by the
 * separator plus a space. TryParse splits on the separator's first character and lets
 * float.TryParse accept the leading space, so a round trip works within one culture; in en-US the
 * text reads "1.5, 2, 10, 20". Text written under another culture may fail to parse or parse
 * differently.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Vallator.Toolkit.NaiveBayesianClassifier
{
    public class RectangleFHelper
    {
        /// <summary>
        /// Gives Empty and false for blank text, for any value that is not a number, or when the
        /// count of values is not exactly four. Every item is parsed before the count is checked.
        /// </summary>
        public static bool TryParse(string s, out RectangleF result)
        {
            if (string.IsNullOrEmpty(s))
            {
                result = RectangleF.Empty;

                return false;
            }

            s = s.Trim();

            if (s.Length == 0)
            {
                result = RectangleF.Empty;
                return false;
            }

            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;

            // Only the first character of the list separator is used, so a separator longer than
            // one character would leave its remaining characters inside the items.
            string[] items = s.Split(new char[] { culture.TextInfo.ListSeparator[0] });

            float[] values = new float[items.Length];

            for (int i = 0; i < values.Length; i++)
            {
                if (!float.TryParse(items[i], out values[i]))
                {
                    result = RectangleF.Empty;
                    return false;
                }
            }

            if (values.Length != 4)
            {
                result = RectangleF.Empty;
                return false;
            }

            result = new RectangleF(values[0], values[1], values[2], values[3]);
            return true;
        }

        public static string ToString(RectangleF rectangleF)
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            string separator = culture.TextInfo.ListSeparator + " ";
            // The float converter with an explicit culture formats each value the way TryParse
            // expects to read it back in that culture.
            TypeConverter floatConverter = TypeDescriptor.GetConverter(typeof(float));
            string[] args = new string[4];
            int count = 0;
            args[count++] = floatConverter.ConvertToString(null, culture, rectangleF.X);
            args[count++] = floatConverter.ConvertToString(null, culture, rectangleF.Y);
            args[count++] = floatConverter.ConvertToString(null, culture, rectangleF.Width);
            args[count++] = floatConverter.ConvertToString(null, culture, rectangleF.Height);
            return string.Join(separator, args);
        }
    }
}
