using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Vallator.Core.Serialization
{
    /// <summary>
    /// Shows a rectangle (a stamp's or a zone's, in inches) in the property grid as "X; Y; Width; Height" and reads it back.
    /// </summary>
    public class RectangleFConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            if (text.Trim().Length == 0)
                return RectangleF.Empty;
            float[] parts = text.Split(';').Select(p => float.Parse(p.Trim(), culture ?? CultureInfo.CurrentCulture)).ToArray();
            if (parts.Length != 4)
                throw new FormatException("Four numbers are needed: X; Y; Width; Height.");
            return new RectangleF(parts[0], parts[1], parts[2], parts[3]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is RectangleF)
            {
                RectangleF r = (RectangleF)value;
                return r.IsEmpty ? string.Empty : string.Join("; ", new[] { r.X, r.Y, r.Width, r.Height }.Select(f => f.ToString("0.####", culture ?? CultureInfo.CurrentCulture)));
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
