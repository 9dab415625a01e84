using System;
using System.Collections.Generic;
using System.IO;

namespace ScanToPDF.Tests.PlugIns
{
    /// <summary>
    /// Keeps the program's settings folders as they were: files written during a test are removed and
    /// files changed are written back when it is disposed.
    /// </summary>
    public sealed class SettingsSnapshot : IDisposable
    {
        private readonly string[] folders;
        private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        private readonly HashSet<string> dirs = new HashSet<string>();

        public SettingsSnapshot(params string[] folders)
        {
            this.folders = folders;
            foreach (string folder in folders)
            {
                if (!Directory.Exists(folder))
                    continue;
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                    files[file] = File.ReadAllBytes(file);
                dirs.UnionWith(Directory.GetDirectories(folder, "*", SearchOption.AllDirectories));
            }
        }

        public void Dispose()
        {
            foreach (string folder in folders)
            {
                if (!Directory.Exists(folder))
                    continue;
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                    if (!files.ContainsKey(file))
                        File.Delete(file);
                foreach (string dir in Directory.GetDirectories(folder, "*", SearchOption.AllDirectories))
                    if (!dirs.Contains(dir) && Directory.Exists(dir) && Directory.GetFileSystemEntries(dir, "*", SearchOption.AllDirectories).Length == 0)
                        Directory.Delete(dir, true);
            }
            foreach (KeyValuePair<string, byte[]> f in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(f.Key));
                File.WriteAllBytes(f.Key, f.Value);
            }
        }
    }
}
