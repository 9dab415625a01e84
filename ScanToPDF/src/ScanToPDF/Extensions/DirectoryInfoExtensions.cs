using System;
using System.Collections.Generic;
using System.IO;

namespace ScanToPDF.Extensions
{
    /// <summary>
    /// Extension methods on <see cref="DirectoryInfo"/>.
    /// </summary>
    public static class DirectoryInfoExtensions
    {
        /// <summary>Full paths of the directory's parents, from the root down to its immediate parent.</summary>
        public static IEnumerable<string> GetAllParentPaths(this DirectoryInfo directory)
        {
            List<string> paths = new List<string>();
            for (DirectoryInfo parent = directory.Parent; parent != null; parent = parent.Parent)
                paths.Insert(0, parent.FullName);
            return paths;
        }
    }
}
