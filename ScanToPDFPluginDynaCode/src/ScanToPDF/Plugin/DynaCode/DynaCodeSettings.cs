/*
 * Holds the plugin's settings, mainly the script source in MainScript, and moves them to and from
 * XML as a Scripts element with one Main child holding the script text. The constructor applies
 * the defaults, so a new instance is enabled with an empty script until ImportFromXmlElement reads
 * a stored one.
 */
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using ScanToPDF;
using ScanToPDF.Plugin;
using ScanToPDF.UI;

namespace ScanToPDF.Plugin.DynaCode
	{
	/// <summary>
	/// Summary description for DynaCodeSettings.
	/// </summary>
	public class DynaCodeSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
		{
		#region constants
		private const string MainScriptName	= "Main";
		#endregion

		#region properties
		internal string MainScript { get; set; }
		#endregion
		#region constructor
		public DynaCodeSettings(PlugInMain plugInMain)
			: base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
			{
			SetDefaults();
			}
		#endregion

		#region SetDefaults
		/// <summary>
		/// Called from the constructor, which covers the new instance made by Create; the base
		/// defaults come first, then the plugin is enabled with an empty script.
		/// </summary>
		public override void SetDefaults()
			{
			base.SetDefaults();
			this.Enabled = true;
			MainScript = string.Empty;
			}
		#endregion

		#region Create
		public override IPlugInSettings Create()
			{
			return new DynaCodeSettings(this.MasterInstance);
			}
		#endregion

		#region ImportFromXmlElement
		public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
			{
			base.ImportFromXmlElement(doc, element); // call base class
			if (element != null)
				{
				// Only direct children named Scripts are read; if there is none, MainScript keeps
				// its current value.
				foreach (XmlElement childElement in element.OfType<XmlElement>())
					{
					if (childElement.Name == "Scripts")
						{
						this.ReadScripts(childElement);
						}
					}
				}
			}

		private void ReadScripts(XmlElement element)
			{
			if(element != null)
				{
				foreach (XmlElement childElement in element.OfType<XmlElement>())
					{
					// If several Main elements appear, the last one read wins.
					if (childElement.Name == MainScriptName)
						{
						try
							{
							MainScript = childElement.InnerText;
							}
						catch
							{
							}
						}
					}
				}
			}
		#endregion

		#region ExportToXmlElements
		public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
			{
			base.ExportToXmlElements(doc, parentElement);
			//---------- write new node
			XmlElement JSElements = doc.CreateElement("Scripts");
			XmlElement MainElement = doc.CreateElement(DynaCodeSettings.MainScriptName);
			MainElement.InnerText = this.MainScript;
			JSElements.AppendChild(MainElement);
			// Returns a single element; for example, a script x is written as
			// <Scripts><Main>x</Main></Scripts>.
			return new XmlElement[] { JSElements };
			}
		#endregion

		}
	}
