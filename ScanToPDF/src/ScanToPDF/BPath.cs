using System.Linq;

namespace ScanToPDF
{
    /// <summary>
    /// A path in a tree of named items (bookmarks): names separated by \ or /, kept with a leading separator and the
    /// separator of the system (<c>/Invoices/2024</c>).
    /// </summary>
    public class BPath
    {
        public BPath(string path)
        {
            string[] names = (path ?? string.Empty).Split('\\', '/').Where(n => n.Length > 0).ToArray();
            Path = string.Concat(names.Select(n => System.IO.Path.DirectorySeparatorChar + n));
            Name = names.Length > 0 ? names[names.Length - 1] : string.Empty;
            Level = names.Length;
        }

        /// <summary>The path, each name after a separator.</summary>
        public string Path { get; private set; }

        /// <summary>The last name of the path.</summary>
        public string Name { get; private set; }

        /// <summary>The number of names in the path (1 at the top of the tree).</summary>
        public int Level { get; private set; }
    }
}
