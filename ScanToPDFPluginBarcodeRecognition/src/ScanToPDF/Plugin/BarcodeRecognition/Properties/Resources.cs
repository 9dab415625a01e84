using System.Drawing;

namespace ScanToPDF.Plugin.BarcodeRecognition.Properties
{
    /// <summary>
    /// The images of the barcode pass settings (direction arrows, positioning tick): blank 32x32 placeholders.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Down_32x32 { get { return new Bitmap(32, 32); } }

        internal static Bitmap Up_32x32 { get { return new Bitmap(32, 32); } }

        internal static Bitmap Left_32x32 { get { return new Bitmap(32, 32); } }

        internal static Bitmap Right_32x32 { get { return new Bitmap(32, 32); } }

        internal static Bitmap OK_32x32 { get { return new Bitmap(32, 32); } }
    }
}
