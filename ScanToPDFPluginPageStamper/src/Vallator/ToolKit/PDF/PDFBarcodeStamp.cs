using System;
using System.Drawing;
using System.Xml;
using ScanToPDF;
using O2S.Components.PDF4NET.Graphics;
using O2S.Components.PDF4NET.Graphics.Barcodes;
using Vallator.Core.Serialization;
using Vallator.ToolKit.PDF;
using ScanToPDF.Plugin;

namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// PDFBarcodeStamp class.
    /// </summary>
    public class PDFBarcodeStamp : PDFStamp, IXMLSettingElementIO, ICloneable, IPDFStamp
    {
        #region Properties

        /// <summary>
        /// Gets the stamp type.
        /// </summary>
        public override StampType StampType { get { return StampType.PDFBarcode; } }
        /// <summary>
        /// XML attribute name of the barcode text.
        /// </summary>
        private const string STR_Text = "text";
        
        /// <summary>
        /// Gets or sets the PDF stamp text to print.
        /// </summary>
        /// <value>The text.</value>
        [System.ComponentModel.Category("Data")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Text")]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the type of the barcode.
        /// </summary>
        /// <value>The type of the barcode.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Barcode type")]
        public WriteBarcodeType BarcodeType { get; set; }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(typeof(Color), "Black")]
        [System.ComponentModel.Description("Barcode text color")]
        public Color TextColor { get; set; }

        #endregion //Properties

        #region Constructors and Cloning

        //default c'tor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFBarcodeStamp"/> class.
        /// </summary>
        public PDFBarcodeStamp(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
            BarcodeType = WriteBarcodeType.QRCode;
            Text = string.Empty;
            TextColor = Color.Black;
        }

        /// <summary>
        /// Makes a copy of the passed instance and returns it, not need to cast for clone.
        /// </summary>
        /// <param name="other">The instance of PDFBarcodeStamp to clone.</param>
        protected PDFBarcodeStamp(PDFBarcodeStamp other)
            : base(other)
        {
            //copyctor
            BarcodeType = other.BarcodeType;
            Text = other.Text;
            TextColor = other.TextColor;
        }

        /// <summary>
        /// Creates a new PDFBarcodeStamp that is a copy of the current PDFBarcodeStamp class.
        /// </summary>
        /// <returns></returns>
        public PDFBarcodeStamp CloneCopy()
        {
            return (PDFBarcodeStamp)Clone();
        }

        /// <summary>
        /// Creates a new PDFBarcodeStamp that is a copy of the current PDFBarcodeStamp class.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new PDFBarcodeStamp(this);
        }


        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Draws the stamp on a specified PDF page using the PDF producer.
        /// </summary>
        /// <param name="ScanToPDF">A reference to the current ScanToPDF instance.</param>
        /// <param name="page">A reference to the page used to draw the stamp content.</param>
        /// <param name="pdfProducer">A reference to the PDF producer.</param>
        /// <param name="stampingEventArgs">Stamping event arguments.</param>
        /// <returns></returns>
        public bool DrawOnPDFPage(IScanToPDF ScanToPDF, IDocumentProducer pdfProducer, ScanToPDFPage page, PDFStampingEventArgs stampingEventArgs)
        {
            RectangleF coordinates = GetCoordinates(page);

            if (!coordinates.IsEmpty)
            {
                if (page != null && page.PDFPage != null)
                {
                    try
                    {
                        RectangleF pdfcoordinates = PDFEngine.GetPointsRectangleFromInchesCoordinates(coordinates);
                        PDFBarcode barcode = GetBarcodeObject(pdfcoordinates, stampingEventArgs);
                        if (barcode != null)
                        {
                            page.PDFPage.Canvas.DrawBarcode(barcode, pdfcoordinates.Left, pdfcoordinates.Top);
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ScanToPDFInstance.TraceSwitch.TraceError)
                            ScanToPDFInstance.WriteLine("Exception raised drawing barcode stamp: " + ex.Message);
                    }
                }
            }
            return false;
        }
        #endregion //Methods

        #region XML Methods

        private PDFBarcode GetBarcodeObject(RectangleF coordinates, PDFStampingEventArgs stampingEventArg)
        {
            PDFBarcode barcode = PDFEngine.CreatePDFBarcodeObject(this.BarcodeType);
            if (barcode != null && !string.IsNullOrEmpty(this.Text))
            {
                try
                {
                    barcode.Data = ExpandText(Text, stampingEventArg);
                }
                catch (BarcodeEncodingException ex)
                {
                    if (ScanToPDFInstance.TraceSwitch.TraceError)
                        ScanToPDFInstance.WriteLine("Exception raised encoding barcode stamp: " + ex.Message);
                }
                catch (Exception ex)
                {
                    if (ScanToPDFInstance.TraceSwitch.TraceError)
                        ScanToPDFInstance.WriteLine("Exception raised expanding barcode stamp text: " + ex.Message);
                    return null;
                }

                barcode.BarColor = new PDFRgbColor(Color);
                barcode.TextColor = new PDFRgbColor(this.TextColor);
            }
            return barcode;
        }

        public new bool ImportFromXmlElement(XmlDocument xmlDocument, XmlElement xmlElement)
        {
            if (!base.ImportFromXmlElement(xmlDocument, xmlElement))
            {
                return false;
            }

            this.Text = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFBarcodeStamp.STR_Text); 

            string attributeValue = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, "barcodetype");
            if (!string.IsNullOrEmpty(attributeValue))
            {
                try
                {
                    this.BarcodeType = (WriteBarcodeType) Enum.Parse(typeof (WriteBarcodeType), attributeValue, true);
                }
                catch
                {
                }
            }
            
            attributeValue = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, "barcodetextcolor");
            if (!string.IsNullOrEmpty(attributeValue))
            {
                int intColor = Int32.Parse(attributeValue, System.Globalization.NumberStyles.AllowHexSpecifier);
                this.TextColor = Color.FromArgb(intColor);
            }

            return true;
        }

        public new bool ExportToXmlElement(XmlDocument xmlDocument, XmlElement xmlElement)
        {
            base.ExportToXmlElement(xmlDocument, xmlElement);

            XmlAttribute attribute = null;

            // Export the stamp type
            attribute = xmlDocument.CreateAttribute("type");
            attribute.InnerText = StampType.ToString();
            xmlElement.Attributes.Append(attribute);

            attribute = xmlDocument.CreateAttribute(PDFBarcodeStamp.STR_Text);
            attribute.InnerText = this.Text;
            xmlElement.Attributes.Append(attribute);

            attribute = xmlDocument.CreateAttribute("barcodetype");
            attribute.InnerText = this.BarcodeType.ToString();
            xmlElement.Attributes.Append(attribute);

            attribute = xmlDocument.CreateAttribute("barcodetextcolor");
            attribute.InnerText = this.TextColor.ToArgb().ToString("X");
            xmlElement.Attributes.Append(attribute);

            return true;
        }

        #endregion //XML Methods
    }
}
