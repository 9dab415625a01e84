/*
 * Holds the image output plug-in's settings and moves them to and from XML. The constructor calls
 * SetDefaults, so a new instance, including one from Create, allows all five formats, has an empty
 * page naming syntax and the default secondary name template. ImportFromXmlElement overwrites only
 * the values it can read from known child elements. ExportToXmlElements writes the same four
 * elements back, with booleans as True/False and the format flags as an integer, so exported
 * settings import to the same values.
 */
using System;
using System.Xml;

namespace ScanToPDF.Plugin.ImageOutput
{
	public class ImageOutputSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
	{
		#region Constants
		/// <summary>
		/// Import matches child elements by these local names and export creates elements with
		/// them, so renaming one stops saved settings from loading.
		/// </summary>
		private const string cstImageFormats = "ImageFormats";
		private const string cstPageFilenameConvention = "PageFilenameConvention";
		private const string cstSecondaryImageExport = "SecondaryImageExport";
		private const string cstOutputFile = "OutputFile";
		#endregion

		#region Properties
		//General settings
		internal OutputFormat AvailableFormats { get; set; }
		//Single file settings
		internal string PageFileNameSyntax { get; set; }
		internal bool ApplyOnlyIfFileAlreadyExists { get; set; }
		internal bool ApplyOnlyToSubsequentPages { get; set; }
		//Multiple page settings
		internal bool ProducePDFFile;
		internal bool RetainSourceFile;
		internal bool ProduceOnePDFFilePerPage;
		//Multiple image settings
		internal bool SecondaryImageExportEnabled;
		internal string SecondaryFileNameFormat = string.Empty;
		internal bool AutoCreateFolder;


		/// <summary>
		/// Builds a name template relative to the current folder from the output file name without
		/// extension, the image increment with a D4 format (which in .NET pads 7 to 0007) and the
		/// image extension; the braces are plain text here, not interpolated.
		/// </summary>
		private string DefaultFileNameFormat
		{
			get { return @".\{GetFileNameWithoutExtension(OutputFilePath)}-{" + PlugInMain.STR_ImageIncrement + ":D4}.{" + PlugInMain.STR_ImageExtension + "}"; }
		}

		#endregion
		#region Constructor
		public ImageOutputSettings(PlugInMain plugInMain) : base(plugInMain.ScanToPDFInstance,plugInMain, plugInMain.ScanToPDFInstance)
		{
			SetDefaults();
		}
		#endregion
		#region ScanToPDFPlugInSettings Implementation

		public override void SetDefaults()
		{
			base.SetDefaults();

			ApplyOnlyIfFileAlreadyExists = false;
			ApplyOnlyToSubsequentPages = false;
			AvailableFormats = OutputFormat.Bmp | OutputFormat.Jpg | OutputFormat.PDF | OutputFormat.Png | OutputFormat.Tif;
			PageFileNameSyntax = string.Empty;
            SecondaryFileNameFormat = DefaultFileNameFormat;
		}

		/// <summary>
		/// Builds a fresh instance from the same master plug-in, so it holds defaults, not this
		/// object's values.
		/// </summary>
		public override IPlugInSettings Create()
		{
			return new ImageOutputSettings(base.MasterInstance);
		}

		/// <summary>
		/// Unknown child names are skipped and a repeated element overwrites the earlier one. Each
		/// read has an empty catch, so a missing attribute (the indexer yields null) or unparsable
		/// text leaves that value as it was.
		/// </summary>
		public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
		{
			base.ImportFromXmlElement(doc, element);

			if (element != null)
			{
				foreach (XmlNode elementChild in element.ChildNodes)
				{
					if (elementChild.LocalName == cstImageFormats)
					{
						try
						{
							// Non-numeric text throws and the previous formats stay; a number is
							// cast without a range check, so any bits are kept.
							int enumValue = Convert.ToInt32(elementChild.InnerText);
							AvailableFormats = (OutputFormat)enumValue;
						}
						catch
						{
						}
 					}
					else if (elementChild.LocalName == cstPageFilenameConvention)
					{
						try
						{
							// Both attributes share one try, so if the first is missing or not a
							// boolean the second is not read either.
							ApplyOnlyIfFileAlreadyExists = Convert.ToBoolean(elementChild.Attributes["ApplyOnlyIfFileAlreadyExists"].InnerText);
							ApplyOnlyToSubsequentPages = Convert.ToBoolean(elementChild.Attributes["ApplyOnlyToSubsequentPages"].InnerText);
						}
						catch
						{
						}
						try
						{
							// InnerXml keeps markup as text; export assigns it back through
							// InnerXml, so the syntax must be a well-formed fragment or that
							// assignment throws.
							PageFileNameSyntax = elementChild.InnerXml;
						}
						catch
						{
						}
					}
					else if (elementChild.LocalName == cstOutputFile)
					{
						try
						{
							ProducePDFFile = Convert.ToBoolean(elementChild.Attributes["ProducePDFFile"].InnerText);
						}
						catch {}

						try
						{
							RetainSourceFile = Convert.ToBoolean(elementChild.Attributes["RetainSourceFile"].InnerText);
						}
						catch {}

						try
						{
							ProduceOnePDFFilePerPage = Convert.ToBoolean(elementChild.Attributes["ProduceOnePDFFilePerPage"].InnerText);
						}
						catch
						{}
					}
					else if (elementChild.LocalName == cstSecondaryImageExport)
					{
						try
						{
							SecondaryImageExportEnabled = Convert.ToBoolean(elementChild.Attributes["Enabled"].InnerText);
						}
						catch
						{ }
						
						try
						{
							SecondaryFileNameFormat = elementChild.Attributes["FileNameFormat"].InnerText;
						}
						catch
						{ }
						try
						{
							AutoCreateFolder = Convert.ToBoolean(elementChild.Attributes["AutoCreateFolder"].InnerText);
						}
						catch
						{ }
					}
				}
			}
		}

		public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
		{
			// Nothing is appended to parentElement here; the caller receives the four new elements
			// in the returned array.
			base.ExportToXmlElements(doc, parentElement);			
			XmlAttribute attr;

			XmlElement imageFormatsElement = doc.CreateElement(cstImageFormats);
			imageFormatsElement.InnerXml = ((int)AvailableFormats).ToString();
			

			XmlElement pageFilenameConventionElement = doc.CreateElement(cstPageFilenameConvention);
			attr = doc.CreateAttribute(@"ApplyOnlyIfFileAlreadyExists");
			attr.InnerText = ApplyOnlyIfFileAlreadyExists.ToString();
			pageFilenameConventionElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(@"ApplyOnlyToSubsequentPages");
			attr.InnerText = ApplyOnlyToSubsequentPages.ToString();
			pageFilenameConventionElement.Attributes.Append(attr);
			pageFilenameConventionElement.InnerXml = PageFileNameSyntax;

			XmlElement outputFileElement = doc.CreateElement(cstOutputFile);
			attr = doc.CreateAttribute(@"ProducePDFFile");
			attr.InnerText = ProducePDFFile.ToString();
			outputFileElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(@"RetainSourceFile");
			attr.InnerText = RetainSourceFile.ToString();
			outputFileElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(@"ProduceOnePDFFilePerPage");
			attr.InnerText = ProduceOnePDFFilePerPage.ToString();
			outputFileElement.Attributes.Append(attr);

			XmlElement secondaryImageExportElement = doc.CreateElement(cstSecondaryImageExport);
			attr = doc.CreateAttribute(@"Enabled");
			attr.InnerText = SecondaryImageExportEnabled.ToString();
			secondaryImageExportElement.Attributes.Append(attr);
			attr = doc.CreateAttribute(@"FileNameFormat");
			attr.InnerText = SecondaryFileNameFormat.ToString();
			secondaryImageExportElement.Attributes.Append(attr);

			// Stored on the SecondaryImageExport element, which is where import looks for it.
			attr = doc.CreateAttribute(@"AutoCreateFolder");
			attr.InnerText = AutoCreateFolder.ToString();
			secondaryImageExportElement.Attributes.Append(attr);
			
			return new XmlElement[] { imageFormatsElement, pageFilenameConventionElement, outputFileElement, secondaryImageExportElement };
		}

		/// <summary>
		/// Public read-only view of the internal ProduceOnePDFFilePerPage field.
		/// </summary>
		public bool SinglePagePDF 
		{ 
			get { return ProduceOnePDFFilePerPage; }
		}
		#endregion
	}
}
