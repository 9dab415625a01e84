using System;
using System.Drawing;
using System.Globalization;

namespace Vallator.Core.Serialization
{
	/// <summary>
	/// Writes a rectangle as "x,y,width,height" and reads it back; text that isn't one gives an empty rectangle.
	/// </summary>
	public static class SerializationHelper
	{
		public static string SerializeToXML(Rectangle rectangle)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		}

		public static string SerializeToXML(RectangleF rectangle)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:R},{1:R},{2:R},{3:R}", rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
		}

		/// <summary>
		/// A Rectangle or RectangleF read back from its text.
		/// </summary>
		public static object DeSerializeFromXML(Type type, string text)
		{
			if (type == typeof(Rectangle))
				return DeSerializeFromXML(text);
			if (type != typeof(RectangleF))
				throw new ArgumentException("Only rectangles are read back: " + type, "type");
			string[] parts = (text ?? string.Empty).Split(',');
			float[] values = new float[4];
			if (parts.Length != 4)
				return RectangleF.Empty;
			for (int i = 0; i < 4; i++)
				if (!float.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
					return RectangleF.Empty;
			return new RectangleF(values[0], values[1], values[2], values[3]);
		}

		public static Rectangle DeSerializeFromXML(string text)
		{
			string[] parts = (text ?? string.Empty).Split(',');
			int[] values = new int[4];
			if (parts.Length != 4)
				return Rectangle.Empty;
			for (int i = 0; i < 4; i++)
				if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]))
					return Rectangle.Empty;
			return new Rectangle(values[0], values[1], values[2], values[3]);
		}
	}
}
