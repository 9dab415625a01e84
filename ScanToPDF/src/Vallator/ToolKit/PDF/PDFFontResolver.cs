using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Fonts;

namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// Finds the TrueType font files of the system for PDFsharp, which has no font lookup of its own outside Windows.
    /// </summary>
    internal class PDFFontResolver : IFontResolver
    {
        private static readonly string[] FontFolders =
        {
            Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
            "/usr/share/fonts", "/usr/local/share/fonts",
        };

        private readonly Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal PDFFontResolver()
        {
            foreach (string folder in FontFolders)
                if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                    foreach (string file in Directory.GetFiles(folder, "*.ttf", SearchOption.AllDirectories))
                        if (!files.ContainsKey(Path.GetFileNameWithoutExtension(file)))
                            files[Path.GetFileNameWithoutExtension(file)] = file;
        }

        /// <summary>
        /// The face of that family and style, else the regular face, else any font file there is.
        /// </summary>
        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            string name = familyName.Replace(" ", string.Empty);
            string style = (bold ? "Bold" : string.Empty) + (italic ? "Oblique" : string.Empty);
            foreach (string candidate in new[] { name + (style.Length > 0 ? "-" + style : string.Empty), name, "DejaVuSans", "LiberationSans-Regular", "Arial" })
                if (files.ContainsKey(candidate))
                    return new FontResolverInfo(candidate);
            foreach (string key in files.Keys)
                return new FontResolverInfo(key);
            return null;
        }

        public byte[] GetFont(string faceName)
        {
            string file;
            return files.TryGetValue(faceName, out file) ? File.ReadAllBytes(file) : null;
        }
    }
}
