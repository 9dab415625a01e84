using System;
using ScanToPDF;
using O2S.Components.PDF4NET.Graphics;
using Vallator.Core.Serialization;
using Vallator.ToolKit.PDF;
using ScanToPDF.Plugin;

namespace Vallator.ToolKit.PDF
{

    public class PDFMaskStamp : PDFStamp, IXMLSettingElementIO, ICloneable, IPDFStamp
    {
        #region Properties
        /// <summary>
        /// Gets the stamp type.
        /// </summary>
        public override StampType StampType { get { return StampType.MaskStamp; } }
        #endregion Properties

        #region Constructors and Cloning

        //default c'tor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFMaskStamp"/> class.
        /// </summary>
        public PDFMaskStamp(IScanToPDF scanToPDFInstance)
            : base(scanToPDFInstance)
        {
        }

        /// <summary>
        /// Makes a copy of the passed instance and returns it, not need to cast for clone.
        /// </summary>
        /// <param name="other">The instance of PDFMaskStamp to clone.</param>
        protected PDFMaskStamp(PDFMaskStamp other)
            : base(other)
        {
            //copyctor
        }

        /// <summary>
        /// Creates a new PDFMaskStamp that is a copy of the current PDFMaskStamp class.
        /// </summary>
        /// <returns></returns>
        public PDFMaskStamp CloneCopy()
        {
            return (PDFMaskStamp)Clone();
        }

        /// <summary>
        /// Creates a new PDFMaskStamp that is a copy of the current PDFMaskStamp class.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new PDFMaskStamp(this);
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
            System.Drawing.RectangleF coordinates = GetCoordinates(page);

            if (!coordinates.IsEmpty)
            {
                if (page != null && page.PDFPage != null)
                {
                    PDFBrush brush = new PDFBrush(new PDFRgbColor(this.Color));
                    System.Drawing.RectangleF pdfcoordinates = PDFEngine.GetPointsRectangleFromInchesCoordinates(coordinates);
                    page.PDFPage.Canvas.DrawRectangle(brush, pdfcoordinates);
                    return true;
                }
            }
            return false;
        }
        #endregion //Methods

        #region XML Methods
        
        /// <summary>
        /// Writes out the XML form of the object into the specified element.
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="xmlElement"></param>
        /// <returns></returns>
        public new bool ExportToXmlElement(System.Xml.XmlDocument xmlDocument, System.Xml.XmlElement xmlElement)
        {
            base.ExportToXmlElement(xmlDocument, xmlElement);

            System.Xml.XmlAttribute attribute = null;

            // Export the stamp type
            attribute = xmlDocument.CreateAttribute("type");
            attribute.InnerText = StampType.ToString();
            xmlElement.Attributes.Append(attribute);

            return true;
        }

        #endregion //XML Methods
    }
}
