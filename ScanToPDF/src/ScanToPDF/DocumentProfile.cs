using System;

namespace ScanToPDF
{
    /// <summary>
    /// A document profile: its name and the settings file that holds the profile's settings of every plug-in.
    /// </summary>
    public class DocumentProfile
    {
        public DocumentProfile(string path)
        {
            Path = path;
            Name = string.IsNullOrEmpty(path) ? string.Empty : System.IO.Path.GetFileNameWithoutExtension(path);
        }

        public string Name { get; private set; }

        public string Path { get; private set; }

        /// <summary>Whether this is the profile the program starts with (the current profile's path empty, or "Default").</summary>
        public bool IsDefault
        {
            get { return Name.Length == 0 || string.Equals(Name, ScanToPDF.Core.DocumentProfiles.DefaultProfileName, StringComparison.OrdinalIgnoreCase); }
        }

        public override bool Equals(object obj)
        {
            DocumentProfile other = obj as DocumentProfile;
            return other != null && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
