using System.Xml;

namespace Vallator.Core.Serialization
{
    /// <summary>
    /// A setting kept as one XML element: it makes its element, writes itself into it and reads itself back.
    /// </summary>
    public interface IXMLSettingElementIO
    {
        XmlElement CreateXmlElement(XmlDocument xmlDocument);

        bool ExportToXmlElement(XmlDocument xmlDocument, XmlElement xmlElement);

        bool ImportFromXmlElement(XmlDocument xmlDocument, XmlElement xmlElement);
    }
}
