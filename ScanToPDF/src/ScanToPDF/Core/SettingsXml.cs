using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Xml;

namespace ScanToPDF.Core
{
    /// <summary>
    /// Reads and writes the attributes of the settings files; a missing or unreadable attribute keeps the current value.
    /// </summary>
    internal static class SettingsXml
    {
        internal static void Set(XmlElement element, string name, object value)
        {
            string text;
            if (value == null)
                text = string.Empty;
            else if (value is IFormattable)
                text = ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            else
                text = value.ToString();
            element.SetAttribute(name, text);
        }

        internal static string Get(XmlElement element, string name, string current)
        {
            return (element != null && element.HasAttribute(name)) ? element.GetAttribute(name) : current;
        }

        internal static bool Get(XmlElement element, string name, bool current)
        {
            bool value;
            return (element != null && element.HasAttribute(name) && bool.TryParse(element.GetAttribute(name), out value)) ? value : current;
        }

        internal static int Get(XmlElement element, string name, int current)
        {
            int value;
            return (element != null && element.HasAttribute(name) && int.TryParse(element.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) ? value : current;
        }

        internal static T Get<T>(XmlElement element, string name, T current) where T : struct
        {
            T value;
            return (element != null && element.HasAttribute(name) && Enum.TryParse(element.GetAttribute(name), true, out value)) ? value : current;
        }

        /// <summary>
        /// Writes the document, indented, creating its folder.
        /// </summary>
        internal static void Save(XmlDocument doc, string path)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            using (XmlTextWriter writer = new XmlTextWriter(path, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                doc.Save(writer);
            }
        }

        internal static XmlElement Child(XmlElement parent, string name)
        {
            return parent == null ? null : parent[name];
        }
    }
}
