/*
 * Holds the export plugin's per-profile options and persists them as attributes of one Destination
 * XML element. It supplies a default file name pattern, and derives the GDI+ image format and the
 * file extension from the chosen PDFExportFormat. The constructor applies defaults first, so
 * values missing from imported XML keep those defaults. The settings page copies these fields to
 * and from its controls, and PlugInMain reads them when a PDF is saved.
 */
namespace ScanToPDF.Plugin.PDFExport
{
    using System;
    using System.Drawing.Imaging;
    using System.Xml;
    using ScanToPDF.Plugin.PDFExport;
    using ScanToPDF.UI;

    /// <summary>
    /// Settings object bound to a PlugInMain; Create returns a fresh instance tied to the same
    /// master instance.
    /// </summary>
    public class PDFExportSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        #region Stock Settings Implementation

        private PlugInMain PlugInMain { get; set; }

        public bool CannotBeDefaultedInUnattendedMode { get; set; }

        public override IPlugInSettings Create()
        {
            return new PDFExportSettings(base.MasterInstance);
        }

        #endregion

        // Document Settings
        private const string cstDestination = "Destination";

        //---------------------
        // document Settings
        internal string FileNameFormat = string.Empty;
        internal bool AutoCreateFolder;              // default = false;
        internal bool ExportToBW;                    // default = false;
        internal bool DeleteOutputPDF;               // default = false;
        internal PDFExportFormat PDFExportFormat;    // default = Tiff;

        // Plugin Profile Settings
        internal float RenderResolution = 200f;       // default = 200dpi;

        /// <summary>
        /// Expanded by the host's variable expression engine: the PDF's file name without
        /// extension, a four-digit page counter from ImageIncrement, and the chosen extension; e.g.
        /// for scan.pdf with Tiff, page 2 would be named scan-0002.tif.
        /// </summary>
        public string DefaultFileNameFormat => ".\\{GetFileNameWithoutExtension(OutputFilePath)}-{ImageIncrement:D4}.{ImageExtension}";

        /// <summary>
        /// True when the pattern has no ImageIncrement placeholder (compared case-insensitively),
        /// so one name serves every page; with the default pattern this is false. PlugInMain writes
        /// a single multi-page file only when this and ImageFormatSupportsMultipage are both true.
        /// </summary>
        internal bool MultiPage => this.FileNameFormat.IndexOf("ImageIncrement", StringComparison.InvariantCultureIgnoreCase) < 0;

        /// <summary>
        /// Maps the enum to the GDI+ format used when saving single-page images; Tiff and any value
        /// not listed yield Tiff.
        /// </summary>
        internal System.Drawing.Imaging.ImageFormat ImageFormat
        {
            get
            {
                switch (this.PDFExportFormat)
                {
                    case PDFExportFormat.Jpeg:
                        return System.Drawing.Imaging.ImageFormat.Jpeg;
                    case PDFExportFormat.Png:
                        return System.Drawing.Imaging.ImageFormat.Png;
                    case PDFExportFormat.Bmp:
                        return System.Drawing.Imaging.ImageFormat.Bmp;
                    case PDFExportFormat.Gif:
                        return System.Drawing.Imaging.ImageFormat.Gif;
                    case PDFExportFormat.Tiff:
                    default:
                        return System.Drawing.Imaging.ImageFormat.Tiff;
                }
            }
        }

        /// <summary>
        /// Extension without the leading dot, returned for the ImageExtension variable; Jpeg maps
        /// to jpg, and unknown values map to tif.
        /// </summary>
        internal string ImageFormatExt
        {
            get
            {
                switch (this.PDFExportFormat)
                {
                    case PDFExportFormat.Jpeg:
                        return "jpg";
                    case PDFExportFormat.Png:
                        return "png";
                    case PDFExportFormat.Gif:
                        return "gif";
                    case PDFExportFormat.Bmp:
                        return "bmp";
                    case PDFExportFormat.Tiff:
                    default:
                        return "tif";
                }
            }
        }

        /// <summary>
        /// Only TIFF is written as one multi-page file here.
        /// </summary>
        internal bool ImageFormatSupportsMultipage => this.PDFExportFormat == PDFExportFormat.Tiff;


        /// <summary>
        /// Defaults are applied on construction, so an imported element lacking an attribute leaves
        /// that field at its default.
        /// </summary>
        public PDFExportSettings(PlugInMain plugInMain)
            : base(((ScanToPDFPlugInBase)plugInMain).ScanToPDFInstance, plugInMain, ((ScanToPDFPlugInBase)plugInMain).ScanToPDFInstance)
        {
            SetDefaults();
        }

        public override void SetDefaults()
        {
            // Base defaults run first; this class then enables the plugin and sets the default
            // file name pattern.
            base.SetDefaults();
            this.Enabled = true;
            FileNameFormat = DefaultFileNameFormat;
        }

        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            base.ImportFromXmlElement(doc, element);

            // A null element leaves every value untouched; only children named Destination are
            // read, and a later Destination overrides an earlier one.
            if (element != null)
                foreach (XmlNode n in element.ChildNodes)
                {
                    if (n.LocalName == cstDestination)
                    {
                        // Each attribute is parsed in its own try block, so a missing attribute
                        // (null reference) or bad text keeps only that field's current value, and
                        // the others still load.
                        try { this.FileNameFormat = Convert.ToString(n.Attributes["FileNameFormat"].InnerText); } catch { }
                        try { this.ExportToBW = Convert.ToBoolean(n.Attributes["ExportToBW"].InnerText); } catch { }
                        try { this.RenderResolution = float.Parse(n.Attributes["RenderResolution"].InnerText); } catch { }
                        // The format is stored under the name ImageFileFormat and parsed
                        // case-insensitively, so jpeg also selects Jpeg.
                        try { this.PDFExportFormat = (PDFExportFormat)Enum.Parse(typeof(PDFExportFormat), n.Attributes["ImageFileFormat"].InnerText, true); } catch { }
                        try { this.AutoCreateFolder = Convert.ToBoolean(n.Attributes["AutoCreateFolder"].InnerText); } catch { }
                        try { this.DeleteOutputPDF = Convert.ToBoolean(n.Attributes["DeleteOutputPDF"].InnerText); } catch { }
                    }
                }
        }

        /// <summary>
        /// Appends one Destination element to parentElement, using the same attribute names
        /// ImportFromXmlElement reads; the method always returns null and attaches the element
        /// directly instead.
        /// </summary>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);

            if (parentElement != null)
            {
                XmlAttribute a;
                XmlElement e = doc.CreateElement(cstDestination);
                a = doc.CreateAttribute("FileNameFormat"); a.InnerText = this.FileNameFormat.ToString(); e.Attributes.Append(a);
                a = doc.CreateAttribute("ExportToBW"); a.InnerText = this.ExportToBW.ToString(); e.Attributes.Append(a);
                // The resolution and the flags use default ToString, and ImportFromXmlElement
                // reads them back with float.Parse and Convert.ToBoolean.
                a = doc.CreateAttribute("RenderResolution"); a.InnerText = this.RenderResolution.ToString(); e.Attributes.Append(a);
                a = doc.CreateAttribute("ImageFileFormat"); a.InnerText = this.PDFExportFormat.ToString(); e.Attributes.Append(a);
                a = doc.CreateAttribute("AutoCreateFolder"); a.InnerText = this.AutoCreateFolder.ToString(); e.Attributes.Append(a);
                a = doc.CreateAttribute("DeleteOutputPDF"); a.InnerText = this.DeleteOutputPDF.ToString(); e.Attributes.Append(a);
                
                parentElement.AppendChild(e);
            }
            return null;
        }
    }
}
