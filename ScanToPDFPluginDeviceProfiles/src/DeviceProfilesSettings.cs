namespace ScanToPDF.Plugin.DeviceProfiles
{
	using System;
	using System.IO;
	using System.Xml;

	using Vallator.Capture;

	/// <summary>
	/// User settings for using this plugin as the Twain Source.
	/// </summary>
	public class DeviceProfilesSettings : CaptureDeviceSettings
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceProfilesSettings"/> class.
		/// </summary>
		/// <param name="scanToPDFInstance">ScanToPDF.IScanToPDF instance.</param>
		public DeviceProfilesSettings(IScanToPDF scanToPDFInstance) : base(scanToPDFInstance)
		{
		}

		/// <summary>
		/// Loads this.MasterSettings from an XML file.
		/// </summary>
		/// <param name="xmlFilePath">The full path of the XML file in the file system (local or network).</param>
		/// <returns>If successful, returns true, else false.</returns>
		public override bool LoadFromXMLFile(string xmlFilePath)
		{
			this.SetDefaults();

			if(File.Exists(xmlFilePath))
			{
				XmlDocument xmlDoc = new XmlDocument();
				try
				{
					xmlDoc.Load(xmlFilePath);
				
					XmlElement parentElement = xmlDoc.DocumentElement;

					this.ImportFromXmlElement(xmlDoc, parentElement);

					return true;
				}
				catch (Exception e)
				{
					if (this.Tracer.TraceSwitch.TraceError)
					{
						this.Tracer.WriteLine(this.MasterInstance.InternalName, string.Format("An unhandled exception has been thrown by trying to load file: {0}\n{1}", xmlFilePath, e.Message));
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Import settings from an XmlElement.
		/// Keep looking until you find one named 'Twain' and then call the base class.
		/// </summary>
		/// <param name="doc">The XmlDocument instance that the settings and parentElement belong to.</param>
		/// <param name="parentElement">The parent XmlElement to import from.</param>
		public override void ImportFromXmlElement(XmlDocument doc, XmlElement parentElement)
		{
			foreach (XmlNode node in parentElement.ChildNodes)
			{
				if (node is XmlElement && node.Name == "Twain")
				{
					base.ImportFromXmlElement(doc, (XmlElement)node);
					break;
				}
			}
		}
	}
}
