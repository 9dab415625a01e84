/*
 * Holds the auto page reorder plug-in's options and converts them to and from XML. The constructor
 * applies SetDefaults. ImportFromXmlElement then overwrites only the values it finds, so anything
 * missing from the XML keeps its default. The split options, the header and footer size
 * expressions and the four header/footer include flags all live under one PageSplitMode element.
 * The reorder mode sits in a separate AutoPageReorderMode element. ExportToXmlElements produces
 * both elements, ImportFromXmlElement reads them back, and PlugInMain reads the internal
 * properties when it splits bitmaps and reorders pages.
 */
using System;
using System.Linq;
using System.Xml;

namespace ScanToPDF.Plugin.AutoPageReorder
{
    public class AutoPageReorderSettings : ScanToPDFPlugInSettings<PlugInMain,IScanToPDF>
    {
        const string STR_Active = "active";

        #region *** Public Properties ***
        /// <summary>
        /// True for any split mode other than None. AutopageReoderMode plays no part here, so a
        /// reorder mode on its own leaves this false.
        /// </summary>
        public bool Enabled 
        { 
            get
            {
                return (this.PageSplitMode != PageSplitMode.None);
            }
        }
        #endregion

        #region *** Internal properties ***
        /// <summary>
        /// Direction of the cut: HorizontalSplit divides along the bitmap height, and any other
        /// mode except None divides along the width (see PreprocessBitmap).
        /// </summary>
        internal PageSplitMode PageSplitMode { get; set; }
        /// <summary>
        /// Fixed divides the page into SplitZoneCount equal zones, while DynamicFromBarcode starts
        /// a zone at each barcode position.
        /// </summary>
        internal SplitPositioning SplitPositioning { get; set; }
        /// <summary>
        /// Number of equal zones for Fixed positioning. It is ignored for barcode positioning,
        /// where the number of barcodes found decides.
        /// </summary>
        internal int SplitZoneCount { get; set; }
        /// <summary>
        /// Pixels subtracted from each barcode's leading coordinate to get its zone start, clamped
        /// at 0.
        /// </summary>
        internal int SplitOffset { get; set; }
        /// <summary>
        /// Expression text, evaluated per page, that caps the length in pixels of each
        /// barcode-driven zone. It is not evaluated for Fixed positioning.
        /// </summary>
        internal string MaxSizeExpression { get; set; }
        /// <summary>
        /// Filter passed to the page's GetBarcodes. When empty, every barcode in the page's list is
        /// used.
        /// </summary>
        internal string BCRegexExpression { get; set; }
        /// <summary>
        /// Expression text for the header length in pixels. It is parsed per page, and a result
        /// that is not an integer counts as 0.
        /// </summary>
        internal string HeaderSizeExpression { get; set; }
        internal string FooterSizeExpression { get; set; }
        /// <summary>
        /// Chooses how ReOrderPages rearranges a batch. None and any mode not handled there leave
        /// the page order untouched.
        /// </summary>
        internal AutopageReoderMode AutopageReoderMode { get; set; }
        /// <summary>
        /// The four include flags are stored together as one integer bit set in FtrHdrInclude.
        /// </summary>
        internal bool IncludeHeaderInCapture { get; set; }
        internal bool IncludeHeaderInOutputDocument { get; set; }
        internal bool IncludeFooterInCapture { get; set; }
        internal bool IncludeFooterInOutputDocument { get; set; }

        #endregion Internal properties

        #region *** Constructors ***
        public AutoPageReorderSettings(PlugInMain plugInMain) :
            base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            // Every new instance, including the ones returned by Create, starts from these
            // defaults.
            this.SetDefaults();
        }

    #endregion

        #region *** SetDefaults ***
        public override void SetDefaults()
        {
            base.SetDefaults();
            this.PageSplitMode = PageSplitMode.None;
            this.AutopageReoderMode = AutopageReoderMode.None;
            this.SplitPositioning = SplitPositioning.Fixed;
            // Two equal zones and a 10 pixel barcode offset are the starting values. Null
            // expressions mean no header, no footer and no size cap.
            this.SplitZoneCount = 2;
            this.SplitOffset = 10;
            this.MaxSizeExpression = null;
            this.BCRegexExpression = null;
            this.IncludeHeaderInCapture = false; this.IncludeHeaderInOutputDocument = false;
            this.IncludeFooterInCapture = false; this.IncludeFooterInOutputDocument = false;
            this.HeaderSizeExpression = null;
            this.FooterSizeExpression = null;
        }
        #endregion

        #region *** Create ***
        /// <summary>
        /// Returns a fresh instance with defaults for the same master plug-in. None of this
        /// instance's values are copied.
        /// </summary>
        public override IPlugInSettings Create()
        {
            AutoPageReorderSettings settings = new AutoPageReorderSettings(this.MasterInstance);

            return settings;
        }
        #endregion

        #region *** Load/Store to Xml ***
        /// <summary>
        /// Reads values back from the PageSplitMode and AutoPageReorderMode children of element,
        /// ignoring any other child. A null element changes nothing beyond what the base import
        /// does.
        /// </summary>
        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            base.ImportFromXmlElement(doc, element);
            if (element != null)
            {
                foreach (XmlElement xmlChildElement in element.OfType<XmlElement>())
                {
                    if (xmlChildElement.Name == "PageSplitMode")
                    {
                        // Any exception while reading this element is swallowed. Values read
                        // before the failure keep their new value, and the rest keep what they
                        // had.
                        try
                        {
                            XmlAttribute xmlAttribut = xmlChildElement.Attributes["Count"];
                            // A Count attribute marks the older layout, where zone count, header
                            // and footer sizes are attributes and the element's own text is the
                            // split mode. Without it, the child-element layout written by
                            // ExportToXmlElements is expected.
                            if (xmlAttribut != null) //old version
                            {
                                this.SplitZoneCount = Convert.ToInt32(xmlAttribut.InnerText);

                                xmlAttribut = xmlChildElement.Attributes["Hdr"];
                                this.HeaderSizeExpression = xmlAttribut.InnerText;

                                xmlAttribut = xmlChildElement.Attributes["Ftr"];
                                if (xmlAttribut != null)
                                {
                                    this.FooterSizeExpression = xmlAttribut.InnerText;
                                }
                                else
                                {
                                    this.FooterSizeExpression = null;
                                }

                                // Enum.Parse throws on an unknown name, which the catch below
                                // absorbs and so leaves the split mode as it was.
                                this.PageSplitMode = (PageSplitMode)Enum.Parse(typeof(PageSplitMode), xmlChildElement.InnerText);
                            }
                            else
                            {
                                // Each recognised child overwrites one property, and unrecognised
                                // names are skipped. Order does not matter, although a repeated
                                // name lets the last one win.
                                foreach (XmlElement xmlChildConfigElement in xmlChildElement.ChildNodes.OfType<XmlElement>())
                                {
                                    if (xmlChildConfigElement.Name == "HeaderSize")
                                    {
                                        this.HeaderSizeExpression = xmlChildConfigElement.InnerText;
                                    }
                                    else if (xmlChildConfigElement.Name == "FooterSize")
                                    {
                                        this.FooterSizeExpression = xmlChildConfigElement.InnerText;
                                    }
                                    else if (xmlChildConfigElement.Name == "Split")
                                    {
                                        this.PageSplitMode = (PageSplitMode)Enum.Parse(typeof(PageSplitMode), xmlChildConfigElement.InnerText);
                                    }
                                    else if (xmlChildConfigElement.Name == "SplitPositioning")
                                    {
                                        this.SplitPositioning = (SplitPositioning)Enum.Parse(typeof(SplitPositioning), xmlChildConfigElement.InnerText);
                                    }
                                    else if (xmlChildConfigElement.Name == "SplitOffset")
                                    {
                                        this.SplitOffset = Convert.ToInt32(xmlChildConfigElement.InnerText);
                                    }
                                    else if (xmlChildConfigElement.Name == "Count")
                                    {
                                        this.SplitZoneCount = Convert.ToInt32(xmlChildConfigElement.InnerText);
                                    }
                                    else if (xmlChildConfigElement.Name == "MaxSize")
                                    {
                                        this.MaxSizeExpression = xmlChildConfigElement.InnerText;
                                    }
                                    else if (xmlChildConfigElement.Name == "BCRegex")
                                    {
                                        this.BCRegexExpression = xmlChildConfigElement.InnerText;
                                    }
                                }
                            }
                            // written as a child element (ExportToXmlElements), read also as an attribute
                            XmlNode ftrHdrInclude = (XmlNode)xmlChildElement.Attributes["FtrHdrInclude"] ?? xmlChildElement["FtrHdrInclude"];
                            // The attribute is preferred over the child element. When neither
                            // exists, or the text is not an integer, the four include flags keep
                            // their current values.
                            int tmp;
                            if((ftrHdrInclude != null) && Int32.TryParse(ftrHdrInclude.InnerText, out tmp))
                            {
                                // Each bit maps to one boolean. For example, a value with only the
                                // header-in-capture and footer-in-output bits set turns on exactly
                                // those two properties and clears the other two.
                                HdrFooterMode hdrFooterMode = (HdrFooterMode)tmp;
                                this.IncludeHeaderInCapture = ((hdrFooterMode & HdrFooterMode.IncludeHdrInCapture) != 0);
                                this.IncludeHeaderInOutputDocument = ((hdrFooterMode & HdrFooterMode.IncludeHdrInOutput) != 0);
                                this.IncludeFooterInCapture = ((hdrFooterMode & HdrFooterMode.IncludeFtrInCapture) != 0);
                                this.IncludeFooterInOutputDocument = ((hdrFooterMode & HdrFooterMode.IncludeFtrInOuput) != 0);
                            }
                            
                        }
                        catch
                        {
                        }
                    }
                    else
                        if (xmlChildElement.Name == "AutoPageReorderMode")
                    {
                        try
                        {
                            // A missing or unrecognised mode name throws here and leaves the
                            // previous mode in place.
                            this.AutopageReoderMode = (AutopageReoderMode)Enum.Parse(typeof(AutopageReoderMode), xmlChildElement.InnerText);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the two elements that ImportFromXmlElement reads. They are returned for the
        /// caller to place, not appended to parentElement here.
        /// </summary>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);

            XmlElement newElement = doc.CreateElement("PageSplitMode");
            XmlElement item2 = doc.CreateElement("Split");
            item2.InnerText = this.PageSplitMode.ToString();
            newElement.AppendChild(item2);

            XmlElement newElement0 = doc.CreateElement("SplitPositioning");
            newElement0.InnerText = this.SplitPositioning.ToString();
            newElement.AppendChild(newElement0);

            XmlElement newElement1 = doc.CreateElement("SplitOffset");
            newElement1.InnerText = this.SplitOffset.ToString();
            newElement.AppendChild(newElement1);

            // Empty optional strings are left out, so a later import leaves those properties at
            // their defaults.
            if(!string.IsNullOrEmpty(this.MaxSizeExpression))
            {
                XmlElement newElement2 = doc.CreateElement("MaxSize");
                newElement2.InnerText = this.MaxSizeExpression;
                newElement.AppendChild(newElement2);
            }

            if(!string.IsNullOrEmpty(this.BCRegexExpression))
            {
                XmlElement newElement4 = doc.CreateElement("BCRegex");
                newElement4.InnerText = this.BCRegexExpression;
                newElement.AppendChild(newElement4);
            }


            XmlElement item = doc.CreateElement("Count");
            item.InnerText = this.SplitZoneCount.ToString();
            newElement.AppendChild(item);

            // Folds the four booleans into one bit set. For example, header in capture plus footer
            // in output yields those two bits OR-ed together.
            HdrFooterMode hdrFooterMode = HdrFooterMode.None;
            if(this.IncludeHeaderInCapture)
            {
                hdrFooterMode |= HdrFooterMode.IncludeHdrInCapture;
            }
            if(this.IncludeHeaderInOutputDocument)
            {
                hdrFooterMode |= HdrFooterMode.IncludeHdrInOutput;
            }
            if(this.IncludeFooterInCapture)
            {
                hdrFooterMode |= HdrFooterMode.IncludeFtrInCapture;
            }
            if(this.IncludeFooterInOutputDocument)
            {
                hdrFooterMode |= HdrFooterMode.IncludeFtrInOuput;
            }
            // The element is written only when at least one flag is set. On import, its absence
            // leaves all four flags at their default of false.
            if(hdrFooterMode != HdrFooterMode.None)
            {
                XmlElement newElement3 = doc.CreateElement("FtrHdrInclude");
                newElement3.InnerText = ((int)hdrFooterMode).ToString();
                newElement.AppendChild(newElement3);
            }

            // HeaderSize and FooterSize are always written, empty when unset, so a round trip
            // turns null into an empty string. PreprocessBitmap tests both with IsNullOrEmpty and
            // treats either as no size.
            XmlElement item3 = doc.CreateElement("HeaderSize");
            if(!string.IsNullOrEmpty(this.HeaderSizeExpression))
            {
                item3.InnerText = this.HeaderSizeExpression;
            }
            newElement.AppendChild(item3);

            XmlElement item4 = doc.CreateElement("FooterSize");
            if(!string.IsNullOrEmpty(this.FooterSizeExpression))
            {
                item4.InnerText = this.FooterSizeExpression;
            }
            newElement.AppendChild(item4);

            // This element is kept outside PageSplitMode and is read by its own branch on import.
            XmlElement newElement5 = doc.CreateElement("AutoPageReorderMode");
            newElement5.InnerText = this.AutopageReoderMode.ToString();
            
            return new XmlElement[]
            {
                newElement,  newElement5
            };
        }
        #endregion Load/Store to XML

    }
}
