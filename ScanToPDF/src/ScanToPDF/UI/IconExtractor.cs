using System;
using System.Drawing;

namespace ScanToPDF.UI
{
    /// <summary>
    /// Reads the icon of a program or library file (a plug-in) and picks an icon of a given size.
    /// </summary>
    public class IconExtractor : IDisposable
    {
        private Icon icon;

        public IconExtractor(string path)
        {
            try
            {
                icon = Icon.ExtractAssociatedIcon(path);
            }
            catch (Exception)
            {
                icon = null;
            }
        }

        public int IconCount
        {
            get { return icon == null ? 0 : 1; }
        }

        public Icon GetIcon(int index)
        {
            if (index < 0 || index >= IconCount)
                throw new ArgumentOutOfRangeException("index");
            return (Icon)icon.Clone();
        }

        public static Icon GetSpecificIcon(Icon icon, Size size, int bitDepth)
        {
            if (icon == null)
                return null;
            Icon result = new Icon(icon, size);
            if (result.Size != size)
            {
                result.Dispose();
                return null;
            }
            return result;
        }

        public void Dispose()
        {
            if (icon != null)
            {
                icon.Dispose();
                icon = null;
            }
        }
    }
}
