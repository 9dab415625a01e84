using System;
using System.Drawing;
using System.Xml;
using ScanToPDF;
using O2S.Components.PDF4NET.Graphics;
using O2S.Components.PDF4NET.Graphics.Fonts;
using Vallator.Core.Serialization;
using ScanToPDF.Plugin;
using Vallator.Core.Localisation;
using PDFTextAlign = ScanToPDF.Plugin.PDFTextAlign;
using PDFFontFace = ScanToPDF.Plugin.PDFFontFace;

namespace Vallator.ToolKit.PDF
{
    public class PDFTextStamp : PDFStamp, IXMLSettingElementIO, ICloneable, IPDFStamp
    {
        #region Attribute Constants
        private const string STR_Stampaction = "stampaction";
        private const string STR_Fontface = "fontface";
        private const string STR_Text = "text";
        private const string STR_Fontsize = "fontsize";
        private const string STR_Alignment = "alignment";
        #endregion

        #region Properties
        /// <summary>
        /// Gets the stamp type.
        /// </summary>
        public override StampType StampType { get { return StampType.PDFText; } }

        /// <summary>
        /// Gets or sets the PDF stamp text to print.
        /// </summary>
        /// <value>The text.</value>
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Text")]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the alignment of this PDFText.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(PDFTextAlign.MiddleCenter)]
        [System.ComponentModel.Description("Text alignment")]
        public PDFTextAlign Alignment { get; set; }

        /// <summary>
        /// Gets or sets the font face.
        /// </summary>
        /// <value>The font face.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(PDFFontFace.Helvetica)]
        [System.ComponentModel.Description("Font face")]
        public PDFFontFace FontFace { get; set; }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(15f)]
        [System.ComponentModel.Description("Font size")]
        public float FontSize { get; set; }
        #endregion

        #region Constructors and Cloning

        //default c'tor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFTextStamp"/> class.
        /// </summary>
        public PDFTextStamp(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
            Text = null;
            Alignment = PDFTextAlign.MiddleCenter;
            FontFace = PDFFontFace.Helvetica;
            FontSize = 15f;
        }

        /// <summary>
        /// Makes a copy of the passed instance and returns it, not need to cast for clone.
        /// </summary>
        /// <param name="other">The instance of PDFTextStamp to clone.</param>
        protected PDFTextStamp(PDFTextStamp other)
            : base(other)
        {
            //copyctor
            Alignment = other.Alignment;
            Text = other.Text;
            FontFace = other.FontFace;
            FontSize = other.FontSize;
        }

        /// <summary>
        /// Creates a new PDFTextStamp that is a copy of the current PDFTextStamp class.
        /// </summary>
        /// <returns></returns>
        public PDFTextStamp CloneCopy()
        {
            return (PDFTextStamp)Clone();
        }

        /// <summary>
        /// Creates a new PDFTextStamp that is a copy of the current PDFTextStamp class.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new PDFTextStamp(this);
        }


        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Draws the stamp on a specified PDF page using the PDF producer.
        /// </summary>
        /// <param name="ScanToPDF">A reference to the current ScanToPDF instance.</param>
        /// <param name="pdfProducer">A reference to the PDF producer.</param>
        /// <param name="page">A reference to the page used to draw the stamp content.</param>
        /// <param name="stampingEventArgs">Stamping event arguments.</param>
        /// <returns></returns>
        public bool DrawOnPDFPage(IScanToPDF ScanToPDF, IDocumentProducer pdfProducer, ScanToPDFPage page, PDFStampingEventArgs stampingEventArgs)
        {
            bool result = false;

            RectangleF coordinates = GetCoordinates(page);

            if (!coordinates.IsEmpty)
            {                
                if (page != null && page.PDFPage != null && !string.IsNullOrEmpty(this.Text))
                {
                    string expandedText = ExpandText(Text, stampingEventArgs);
                    RectangleF pdfcoordinates = PDFEngine.GetPointsRectangleFromInchesCoordinates(coordinates);
                    try
                    {
                        PDFBrush textBrush = new PDFBrush(new PDFRgbColor(this.Color));
                        PDFFont pdfFont = new PDFFont(PDFEngine.TranslateFontFace(this.FontFace), this.FontSize);
                        O2S.Components.PDF4NET.Graphics.PDFTextAlign textAlignment = PDFEngine.TranslatePDFTextAlign(Alignment);
                        page.PDFPage.Canvas.DrawTextBox(expandedText, pdfFont, null, textBrush, pdfcoordinates.Left, pdfcoordinates.Top, pdfcoordinates.Width, pdfcoordinates.Height, 0, textAlignment);
                        result = true;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }
        #endregion //Methods

        #region XML Methods

        /// <summary>
        /// Writes out the XML form of the object into the specified element.
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="xmlElement"></param>
        /// <returns></returns>
        public new bool ExportToXmlElement(XmlDocument xmlDocument, XmlElement xmlElement)
        {
            base.ExportToXmlElement(xmlDocument, xmlElement);

            XmlAttribute attribute = null;

            // Export the stamp type
            attribute = xmlDocument.CreateAttribute("type");
            attribute.InnerText = StampType.ToString();
            xmlElement.Attributes.Append(attribute);

            //Stamping text string
            attribute = xmlDocument.CreateAttribute(PDFTextStamp.STR_Text);
            attribute.InnerText = this.Text;
            xmlElement.Attributes.Append(attribute);

            attribute = xmlDocument.CreateAttribute(PDFTextStamp.STR_Fontface);
            attribute.InnerText = this.FontFace.ToString();
            xmlElement.Attributes.Append(attribute);

            attribute = xmlDocument.CreateAttribute(PDFTextStamp.STR_Fontsize);
            attribute.InnerText = this.FontSize.ToString();
            xmlElement.Attributes.Append(attribute);

            attribute = xmlDocument.CreateAttribute(PDFTextStamp.STR_Alignment);
            attribute.InnerText = this.Alignment.ToString();
            xmlElement.Attributes.Append(attribute);

            return true;
        }

        /// <summary>
        /// Reads the data for this instance from a well-formed XML form.
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="xmlElement"></param>
        /// <returns></returns>
        public new bool ImportFromXmlElement(XmlDocument xmlDocument, XmlElement xmlElement)
        {
            if (!base.ImportFromXmlElement(xmlDocument, xmlElement))
            {
                return false;
            }

            //Stamping text string
            this.Text = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFTextStamp.STR_Text); ;

            string attributeValue = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFTextStamp.STR_Fontface);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                try
                {
                    this.FontFace = (PDFFontFace)Enum.Parse(typeof(PDFFontFace), attributeValue, true);
                }
                catch
                {
                }
            }

            attributeValue = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFTextStamp.STR_Fontsize);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                float fontSize = 0f;
                if (Single.TryParse(attributeValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fontSize)
                    || Single.TryParse(attributeValue, out fontSize))
                {
                    this.FontSize = fontSize;
                }
            }

            attributeValue = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFTextStamp.STR_Alignment);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                try
                {
                    this.Alignment = (PDFTextAlign) Enum.Parse(typeof(PDFTextAlign), attributeValue, true);
                }
                catch
                {
                }
            }

            return true;
        }

        #endregion //XML Methods
    }
}
