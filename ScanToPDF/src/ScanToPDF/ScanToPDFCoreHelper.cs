using System.Xml;

namespace ScanToPDF
{
    /// <summary>
    /// Small helpers that the plug-ins share with the core for reading their settings.
    /// </summary>
    public static class ScanToPDFCoreHelper
    {
        /// <summary>
        /// The value of the element's attribute of that name; null when the element or the attribute is missing.
        /// </summary>
        public static string ReadXmlAttribute(this XmlElement element, string attributeName)
        {
            return element != null && element.HasAttribute(attributeName) ? element.GetAttribute(attributeName) : null;
        }
    }
}
