using System;
using System.Drawing;
using System.Globalization;

namespace Vallator.Core.Serialization
{
	/// <summary>
	/// Writes a rectangle as "x,y,width,height" and reads it back; text that isn't one gives Rectangle.Empty.
	/// </summary>
	public static class SerializationHelper
	{
		public static string SerializeToXML(Rectangle rectangle)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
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
