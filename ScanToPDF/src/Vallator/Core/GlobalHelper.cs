using System;
using System.Globalization;
using System.IO;

namespace Vallator.Core
{
    /// <summary>
    /// Small file and path helpers shared by the program and its plug-ins.
    /// </summary>
    public static class GlobalHelper
    {
        public static string AbsoluteToRelativePath(string baseFolder, string path)
        {
            if (string.IsNullOrEmpty(baseFolder) || string.IsNullOrEmpty(path) || !Path.IsPathRooted(path))
                return path;
            string folder = Path.GetFullPath(baseFolder);
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                folder += Path.DirectorySeparatorChar;
            Uri baseUri = new Uri(folder);
            Uri pathUri = new Uri(Path.GetFullPath(path));
            if (baseUri.Scheme != pathUri.Scheme)
                return path;
            string relative = Uri.UnescapeDataString(baseUri.MakeRelativeUri(pathUri).ToString());
            return relative.Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The path taken relative to baseFolder: a relative path (".\name", "sub\name") joined to it, a full path
        /// as it is.
        /// </summary>
        public static string GetPathRelativeTo(string path, string baseFolder)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(baseFolder) || Path.IsPathRooted(path))
                return path;
            return Path.GetFullPath(Path.Combine(baseFolder, path.Replace('\\', Path.DirectorySeparatorChar)));
        }

        public static bool DeleteFile(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool IsValidFileName(string path, char[] moreInvalidChars)
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;
            if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            if (moreInvalidChars != null && path.IndexOfAny(moreInvalidChars) >= 0)
                return false;
            string name = Path.GetFileName(path);
            return !string.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        public static bool IsDecimal(string text)
        {
            decimal d;
            return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d);
        }
    }
}
