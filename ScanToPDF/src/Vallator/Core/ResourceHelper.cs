using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Vallator.Core
{
    /// <summary>
    /// Loads streams, bitmaps and icons from an assembly's manifest resources; null when the resource is absent.
    /// </summary>
    public static class ResourceHelper
    {
        public static Stream GetManifestResourceStream(Assembly assembly, Type scope, string resourceName)
        {
            return scope == null ? assembly.GetManifestResourceStream(resourceName) : assembly.GetManifestResourceStream(scope, resourceName);
        }

        public static Stream LoadStream(Type type, string resourceName)
        {
            return type.Assembly.GetManifestResourceStream(resourceName);
        }

        public static Bitmap LoadBitmap(Assembly assembly, string resourceName)
        {
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    return null;
                using (Bitmap loaded = new Bitmap(stream))
                    return new Bitmap(loaded);
            }
        }

        public static Bitmap LoadBitmap(Type type, string resourceName)
        {
            return LoadBitmap(type.Assembly, resourceName);
        }

        /// <summary>Loads a bitmap and, when asked, makes transparent the colour of the pixel at <paramref name="transparentPixel"/>.</summary>
        public static Bitmap LoadBitmap(Type type, string resourceName, bool makeTransparent, Point transparentPixel)
        {
            Bitmap bitmap = LoadBitmap(type.Assembly, resourceName);
            if (bitmap != null && makeTransparent
                && transparentPixel.X < bitmap.Width && transparentPixel.Y < bitmap.Height)
            {
                bitmap.MakeTransparent(bitmap.GetPixel(transparentPixel.X, transparentPixel.Y));
            }
            return bitmap;
        }

        public static Icon LoadIcon(Assembly assembly, string resourceName)
        {
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                return stream == null ? null : new Icon(stream);
            }
        }
    }
}
