using System;
using System.ComponentModel;
using System.Xml;
using ScanToPDF;
using O2S.Components.PDF4NET.Graphics;
using O2S.Components.PDF4NET.Graphics.Barcodes;
using O2S.Components.PDF4NET.Graphics.Fonts;
using Vallator;
using Vallator.Core.Localisation;
using Vallator.Core.Serialization;
using Vallator.Parsers;
using Vallator.ToolKit.PDF;
using ScanToPDF.Plugin;
using ScanToPDF.Plugin.PageStamper;
using System.Drawing;
using System.Windows.Forms;

namespace Vallator.ToolKit.PDF
{
    [DefaultPropertyAttribute("Name")]
    public class PDFStamp : GlobalizedObject, IXMLSettingElementIO, ICloneable
    {

        #region Fields
        public IScanToPDF ScanToPDFInstance;
        #endregion //Fields

        #region Constants and Attribute Constants

        private const string cstStamp = "Stamp";

        ///Metadatas string keys
        private const string cstStampName = "name";

        // Attributes

        private const string STR_Coordinates = "coordinates";
        private const string STR_DynamicCoordinates = "dynacoor";
        private const string STR_Color = "color";
        private const string STR_Condition = "condition";
        private const string STR_FirstPageOnly = "firstpageonly";

        #endregion //Constants and Attribute Contants

        #region Properties

        /// <summary>
        /// Gets or sets the stamp name
        /// </summary>
        [System.ComponentModel.Category("Main")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Stamp name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets the stamp type.
        /// </summary>
        /// <value>The stamp type.</value>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Stamp type")]
        public virtual StampType StampType { get { return StampType.PDFText; } }

        /// <summary>
        /// Gets or sets a value indicating whether this PDFStamp is to be stamped on first page only.
        /// </summary>
        [System.ComponentModel.Category("Position")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Stamp first page only")]
        [System.ComponentModel.DefaultValue(false)]
        public bool FirstPageOnly { get; set; } 

        /// <summary>
        /// Gets or sets the coordinates of the stamp, in inches relative to top right hand corner (0,0) of the actual page. (i.e before the new PDF page is added to the pre-existing pages)
        /// </summary>
        [System.ComponentModel.Category("Position")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Editor(typeof(RectangleFEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(RectangleFConverter))]
        public RectangleF AbsoluteCoordinates { get; set; }

        /// <summary>
        /// Gets or sets the dynamic coordinates of the stamp, in inches relative to top right hand corner (0,0) of the actual page. (i.e before the new PDF page is added to the pre-existing pages)
        /// </summary>
        [System.ComponentModel.Category("Position")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue("")]
        public string DynamicCoordinates { get; set; }

        /// <summary>
        /// Gets or sets the color of the stamp.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(typeof(Color), "Black")]
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets the condition to stamp the PDF element.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(typeof(string), "")]
        public string Condition { get; set; }

        /// <summary>
        /// Gets the coordinates of the stamp, in inches relative to top right hand corner (0,0) of the actual page. (i.e before the new PDF page is added to the pre-existing pages)
        /// </summary>
        [Browsable(false)]
        public RectangleF Coordinates { get { return GetCoordinates(); } }
        #endregion //Properties

        #region Constructors and Cloning

        //default c'tor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFStamp"/> class.
        /// </summary>
        public PDFStamp(IScanToPDF scanToPDFInstance)
        {
            ScanToPDFInstance = scanToPDFInstance;
            Name = null;
            AbsoluteCoordinates = RectangleF.Empty;
            Color = Color.Black;
            Condition = string.Empty;
            FirstPageOnly = false;
        }

        /// <summary>
        /// Makes a copy of the passed instance and returns it, not need to cast for clone.
        /// </summary>
        /// <param name="other">The instance of PDFStamp to clone.</param>
        protected PDFStamp(PDFStamp other)
        {
            //copyctor
            ScanToPDFInstance = other.ScanToPDFInstance;
            Name = other.Name;
            AbsoluteCoordinates = other.AbsoluteCoordinates;
            DynamicCoordinates = other.DynamicCoordinates;
            Color = other.Color;
            Condition = other.Condition;
            FirstPageOnly = other.FirstPageOnly;
        }

        /// <summary>
        /// Creates a new PDFStamp that is a copy of the current PDFStamp class.
        /// </summary>
        /// <returns></returns>
        public PDFStamp CloneCopy()
        {
            return (PDFStamp)Clone();
        }

        /// <summary>
        /// Creates a new PDFStamp that is a copy of the current PDFStamp class.
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            return new PDFStamp(this);
        }
        
        #endregion // Constructors

        #region XML Methods

        public XmlElement CreateXmlElement(XmlDocument xmlDocument)
        {
            return xmlDocument.CreateElement(cstStamp);
        }

        /// <summary>
        /// Writes out the XML form of the object into the specified element.
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="xmlElement"></param>
        /// <returns></returns>
        public bool ExportToXmlElement(XmlDocument xmlDocument, XmlElement xmlElement)
        {
            XmlAttribute attribute = null;

            attribute = xmlDocument.CreateAttribute(cstStampName);
            attribute.InnerText = this.Name;
            xmlElement.Attributes.Append(attribute);


            attribute = xmlDocument.CreateAttribute(STR_Coordinates);
            attribute.InnerText = SerializationHelper.SerializeToXML(this.AbsoluteCoordinates);
            xmlElement.Attributes.Append(attribute);

            attribute = xmlDocument.CreateAttribute(STR_DynamicCoordinates);
            attribute.InnerText = this.DynamicCoordinates;
            xmlElement.Attributes.Append(attribute);

            attribute = xmlDocument.CreateAttribute(STR_Color);
            attribute.InnerText = Color.ToArgb().ToString("X");
            xmlElement.Attributes.Append(attribute);

            attribute = xmlDocument.CreateAttribute(STR_Condition);
            attribute.InnerText = this.Condition;
            xmlElement.Attributes.Append(attribute);

            attribute = xmlDocument.CreateAttribute(STR_FirstPageOnly);
            attribute.InnerText = this.FirstPageOnly.ToString();
            xmlElement.Attributes.Append(attribute);

            return true;
        }

        /// <summary>
        /// Reads the data for this instance from a well-formed XML form.
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="xmlElement"></param>
        /// <returns></returns>
        public bool ImportFromXmlElement(XmlDocument xmlDocument, XmlElement xmlElement)
        {
            this.Name = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFStamp.cstStampName); 

            // Coordinates
            string attributeValue = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFStamp.STR_Coordinates); ;
            if (!string.IsNullOrEmpty(attributeValue))
            {
                AbsoluteCoordinates = (System.Drawing.RectangleF) SerializationHelper.DeSerializeFromXML(typeof(RectangleF),attributeValue);
            }

            // Dynamic Coordinates string
            this.DynamicCoordinates = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFStamp.STR_DynamicCoordinates); ;

            attributeValue = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFStamp.STR_Color);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                int intColor = Int32.Parse(attributeValue, System.Globalization.NumberStyles.AllowHexSpecifier);
                this.Color = Color.FromArgb(intColor);
            }

            //Stamping condition string
            this.Condition = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFStamp.STR_Condition); ;

            //Stamping first page only string
            attributeValue = ScanToPDFCoreHelper.ReadXmlAttribute(xmlElement, PDFStamp.STR_FirstPageOnly);
            if (!string.IsNullOrEmpty(attributeValue))
            {
                try
                {
                    this.FirstPageOnly = Convert.ToBoolean(attributeValue);
                }
                catch
                {
                }
            }

            return true;
        }

        #endregion //XML Methods

        #region Methods
        /// <summary>
        /// Returns the absolute coordinates of the stamp, or translates dynamic coordinates to absolute coordinates using the Expression Parser.
        /// </summary>
        /// <param name="page">The ScanToPDFPage</param>
        /// <returns></returns>
        public RectangleF GetCoordinates(ScanToPDFPage page = null)
        {
            //if there are no dynamic coordinates present, just quickly return the absolute coordinates
            if (string.IsNullOrEmpty(this.DynamicCoordinates) || ScanToPDFInstance == null)
            {
                return AbsoluteCoordinates;
            }

            RectangleF coordinates = RectangleF.Empty;
            string expandedDynaCoor = null;
            ExpressionParser parser = ScanToPDFInstance.GetExpressionParser(this.DynamicCoordinates);
            parser.ContextualPage = page;
            if (parser.TryParseExpression(out expandedDynaCoor) && !string.IsNullOrEmpty(expandedDynaCoor))
            {
                if (expandedDynaCoor.IndexOf('{') >= 0) // The dynamic string has not been translated. parse the dynamic string to put in the position coordinates
                {
                    // This code is more generic in case we use a different type than a RectangleF
                    string[] variables = new RectangleF(1f, 1f, 1f, 1f).ToString().Replace("{", string.Empty).Replace("}", string.Empty).Replace(" ", string.Empty).Replace("1", string.Empty).Split(',');
                    expandedDynaCoor = expandedDynaCoor.Replace("{", string.Empty).Replace("}", string.Empty).Replace(" ", string.Empty);
                    try
                    {
                        coordinates.X = GetValue(expandedDynaCoor, variables[0]);
                        coordinates.Y = GetValue(expandedDynaCoor, variables[1]);
                        coordinates.Width = GetValue(expandedDynaCoor, variables[2]);
                        coordinates.Height = GetValue(expandedDynaCoor, variables[3]);
                    }
                    catch (Exception)
                    {
                        // Do not fail the stamping. Leave the coordinate empty
                    }
                }
                else
                {
                    try
                    {
                        coordinates = (RectangleF)SerializationHelper.DeSerializeFromXML(typeof(RectangleF), expandedDynaCoor);
                    }
                    catch (Exception)
                    {
                        // Do not fail the stamping. Leave the coordinate empty
                    }
                }
            }
            return coordinates;
        }

        #region protected internal

        /// <summary>
        /// Expands the specified text with available variables and functions
        /// </summary>
        /// <param name="text"></param>
        /// <param name="evArgs"></param>
        /// <returns></returns>
        public string ExpandText(string text, PDFStampingEventArgs evArgs)
        {
            string expandedText = null;

            // Set the page number context for the expression parser
            ScanToPDFVariableCollection context = new ScanToPDFVariableCollection();
            // As the event args's PageNumber are editable, only use it for the context.
            ScanToPDFVariable v = new ScanToPDFVariable("pagenumber", evArgs.PageNumber);
            context.Add("pagenumber",v);
    
            // Parse the specified text
            ExpressionParser parser = ScanToPDFInstance.GetExpressionParser(text, context);
            // Set current ScanToPDFDocument as parser contextual document
            parser.ContextualDocument = evArgs.Document;
            parser.ContextualPage = evArgs.Page;
            // Parse the specified expression on the text
            if (parser.TryParseExpression(out expandedText))
                return expandedText;

            return text;
        }

        #endregion //protected internal

        #endregion //Methods
        private static float GetValue(string value, string key)
        {
            //ensure a key/value pair in the input.
            if (!key.EndsWith("="))
            {
                key += "=";
            }
            //get value after key
            int index = value.IndexOf(key, StringComparison.CurrentCultureIgnoreCase) + key.Length;
            //get the index of the next seperator
            int endIndex = value.IndexOf(",", index);
            if (endIndex < index)
                endIndex = value.Length; //no next seperator, use the length of the string.

            float result;
            if (!float.TryParse(value.Substring(index, endIndex - index), out result))
            {
                throw new ArgumentException(string.Format("The input {0} is not the right format for Parse. It should be formatted like X=nn, Y=, Width=nn, Height=nn.", value));
            }
            return result;
        }
    }
}
