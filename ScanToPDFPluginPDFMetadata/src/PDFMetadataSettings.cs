using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ScanToPDF.Plugin.PDFMetadata
{
	/// <summary>
	/// Summary description for PDFMetadataSettings.
	/// </summary>
	public class PDFMetadataSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
	{
		private const string CST_XMPVariables = "XMPVariables";

		internal IDictionary<string, string> MetadataVars { get; private set; }

		/// <summary>
		/// Creates a new instance of <see cref="PDFMetadataSettings"/>.
		/// </summary>
		/// <param name="plugInMain"></param>
		public PDFMetadataSettings(PlugInMain plugInMain)
			: base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
		{
			SetDefaults();
		}

		/// <summary>
		/// (Re)Sets all settings to their default values.
		/// </summary>
		public override void SetDefaults()
		{
			base.SetDefaults();
			MetadataVars = new Dictionary<string, string>();
		}

		/// <summary>
		/// Acts as a factory method. Creates a new instance of the PDFMetadataSettings class.
		/// </summary>
		/// <returns></returns>
		public override IPlugInSettings Create()
		{
			PDFMetadataSettings instance = new PDFMetadataSettings(this.MasterInstance);
			return instance;
		}

		public override void ImportFromXmlElement(XmlDocument xmlDocument, XmlElement element)
		{
			if (element != null)
			{
				foreach (XmlElement xmlElement in element.OfType<XmlElement>())
				{
					if (xmlElement.Name == CST_XMPVariables)
					{
						foreach (XmlElement xmpVariable in xmlElement.OfType<XmlElement>())
						{
							MetadataVars.Add(xmpVariable.Name, xmpVariable.InnerText);
						}
					}
				}
			}
		}

		public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
		{
            base.ExportToXmlElements(doc, parentElement);
            XmlElement xmpVariables = doc.CreateElement(CST_XMPVariables);
			foreach (KeyValuePair<string, string> var in MetadataVars)
			{
				XmlElement element = doc.CreateElement(var.Key);
				element.InnerText = var.Value;
				xmpVariables.AppendChild(element);
			}
			return new XmlElement[] { xmpVariables };
        }
	}
}
