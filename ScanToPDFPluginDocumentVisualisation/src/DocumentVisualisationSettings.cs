using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System;
using System.Text.RegularExpressions;
using Vallator;
using Vallator.Core.Localisation;
using ScanToPDFUI;

namespace ScanToPDF.Plugin.DocumentVisualisation
{
    /// <summary>
    /// The XML settings class for the DocumentVisualisation plugin
    /// </summary>
    public class DocumentVisualisationSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        #region Constants

        private const string cstDocumentType = "DocumentType";
        private const string cstBatchVisualisation = "BatchVisualisation";
        private const string STR_Visualisation = "visualisation";
        private const string STR_DocumentHeaderExpression = "documentexpression";
        private const string STR_DocumentHeaderExpressionColor = "docexpcolor";
        private const string STR_DocumentFooterExpression = "documentftrexpression";
        private const string STR_DocumentFooterExpressionColor = "docexpftrcolor";
        private const string STR_PageExpression = "pageexpression";
        private const string STR_BracketColor = "bracketcolor";
        private const string STR_PageExpressionColor = "pageexpcolor";
        private const string STR_CaptureCompleteStatusBarExpression = "captcompstatusbarmsg";
        private const string STR_EndOfSaveBatchStatusBarExpression = "statusbarmsg";
        private const string STR_PreviewOutputFileName = "previewoutputfilename";
        private const string STR_PageMenuShowCalibrate = "showcalibrate";
        private const string STR_PageMenuShowManualDocumentBreak = "showmanualdocumentbreak";
        private const string STR_PageMenuShowPreventDocumentBreak = "showpreventdocumentbreak";
        #endregion

        #region Accessors

        /// <summary>
        /// Gets and sets a value indicating the color of the batch separation visualisation elements
        /// </summary>
        /// <value>The color of the visualisation.</value>
        public Color VisualisationColor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets a value indicating the document header expression
        /// </summary>
        /// <value>The document header expression.</value>
        public string DocumentHeaderExpression
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets a value indicating the document header expression text color
        /// </summary>
        /// <value>The document header expression text color.</value>
        public Color DocumentHeaderExpressionColor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets a value indicating the document footer expression
        /// </summary>
        /// <value>The document footer expression.</value>
        public string DocumentFooterExpression
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets a value indicating the document footer expression text color
        /// </summary>
        /// <value>The document footer expression text color.</value>
        public Color DocumentFooterExpressionColor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets a value indicating the page footer expression
        /// </summary>
        /// <value>The page footer expression.</value>
        public string PageFooterExpression
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets a value indicating the page expression text color
        /// </summary>
        /// <value>The page expression text color.</value>
        public Color PageExpressionColor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets a value indicating the expression for the capture complete status bar message
        /// </summary>
        /// <value>The expression for the capture cmplete status bar message.</value>
        public string CaptureCompleteStatusBarExpression
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets a value indicating the expression for the End Of Save Batch status bar message
        /// </summary>
        /// <value>The expression for the End Of Save Batch status bar message.</value>
        public string EndOfSaveBatchStatusBarExpression
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets a value indicating whether to show the output file name in the preview pane
        /// </summary>
        /// <value><c>true</c> if the location is to be shown; otherwise, <c>false</c>.</value>
        public bool PreviewOutputFileName
        {
            get;
            set;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the DocumentVisualisationSettings class.
        /// </summary>
        /// <param name="plugInMain">The instance of the plugin to contain these settings</param>
        public DocumentVisualisationSettings(PlugInMain plugInMain) : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            this.SetDefaults();
        }
        #endregion

        #region Class Properties and Methods

        /// <summary>
        /// Tests the barcode with patterns.
        /// </summary>
        /// <param name="barcodeValue">The barcode value.</param>
        /// <param name="patterns">The patterns.</param>
        /// <returns><c>true</c> if there is a match, <c>false</c> otherwise</returns>
        private bool TestBarcodeWithPatterns(string barcodeValue, string patterns)
        {
            //return false is nothing there to look at
            if (string.IsNullOrEmpty(barcodeValue))
            {
                return false;
            }

            //if no patterns assume a match
            if (String.IsNullOrEmpty(patterns))
            {
                return true;
            }

            //compare with all patterns and return what we find
            foreach (string searchPattern in patterns.Split(";".ToCharArray()))
            {
                //if search pattern is blank then assume this is a match
                if (searchPattern == string.Empty)
                {
                    return true;
                }

                // if we are searching for anything which doesn't contain a string
                if (searchPattern.StartsWith("!"))
                {
                    var searchPatternId = searchPattern.Substring(1);
                    try
                    {
                        var regEx = new Regex(searchPatternId);

                        if (regEx.IsMatch(barcodeValue) == false)
                        {
                            if (((ITracer)Tracer).TraceSwitch.TraceVerbose)
                            {
                                ((ITracer)Tracer).WriteLine(MasterInstance.InternalName, "Sep barcode rejected:" + barcodeValue + " does not match " + searchPatternId);
                            }
                        }
                        else
                        {
                            if (((ITracer)Tracer).TraceSwitch.TraceVerbose)
                            {
                                ((ITracer)Tracer).WriteLine(MasterInstance.InternalName, "Sep barcode accepted:" + barcodeValue + " matches " + searchPatternId);
                            }
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (((ITracer)Tracer).TraceSwitch.TraceVerbose)
                        {
                            ((ITracer)Tracer).WriteLine(MasterInstance.InternalName, ex.Message + " (BarcodeSepPattern=" + searchPatternId + ")");
                        }
                    }
                }
                else
                {
                    // normal comparison
                    if (barcodeValue == searchPattern)
                    {
                        return true;
                    }
                }
            }
            //no more matches so return false
            return false;
        }
        #endregion

        #region IPlugInSettingsInterface

        /// <summary>
        /// Sets out the defaults.
        /// </summary>
        public override void SetDefaults()
        {
            base.SetDefaults();
            this.Enabled = true;
            this.SetVisualisationDefaults(MasterInstance.ScanToPDFInstance.Localiser);
        }

        /// <summary>
        /// Sets the visualisation defaults.
        /// </summary>
        /// <param name="localiser">Localiser.</param>
        public void SetVisualisationDefaults(Vallator.Core.Localisation.ILocaliser localiser)
        {
            this.VisualisationColor = Color.SeaGreen;
            this.DocumentHeaderExpressionColor = Color.SeaGreen;
            this.DocumentFooterExpressionColor = Color.SeaGreen;
            this.PageExpressionColor = Color.RoyalBlue;

            this.DocumentHeaderExpression = localiser.ResourceString("DocumentVisualisation.DocumentHeaderExpressionDefault");
            if (this.DocumentHeaderExpression == null)
            {
                this.DocumentHeaderExpression = "Doc {DocumentNumber}: {DocumentIncludedPageCount} page(s)";
            }

            this.DocumentFooterExpression = string.Empty;
            this.PageFooterExpression = string.Empty;
            this.CaptureCompleteStatusBarExpression = string.Empty;
            this.EndOfSaveBatchStatusBarExpression = string.Empty;
            this.PreviewOutputFileName = false;
        }

        /// <summary>
        /// Creates a clean copy of the DocumentVisualisationSettings
        /// </summary>
        /// <returns>A new copy of the settings</returns>
        public override IPlugInSettings Create()
        {
            return new DocumentVisualisationSettings(MasterInstance);
        }

        /// <summary>
        /// Import settings from xml element
        /// </summary>
        /// <param name="doc">The xml document this element was extracted from</param>
        /// <param name="element">The settings element</param>
        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            base.ImportFromXmlElement(doc, element);
            if (element != null)
            {
                foreach (XmlNode node in element.ChildNodes)
                {
                    if (node.LocalName == cstBatchVisualisation)
                    {
                        // import visualisation colour
                        string colorValue = node.Attributes[STR_BracketColor]?.InnerText;
                        if ((colorValue != null) && (colorValue.Length > 0))
                        {
                            try
                            {
                                int rgb = int.Parse(colorValue, System.Globalization.NumberStyles.AllowHexSpecifier);
                                this.VisualisationColor = Color.FromArgb(rgb);
                            }
                            catch
                            {
                                // ignored
                            }
                        }

                        // import document header expression
                        try
                        {
                            this.DocumentHeaderExpression = node.Attributes[STR_DocumentHeaderExpression].InnerText;
                        }
                        catch
                        {
                            // ignored
                        }

                        // import document header expression color
                        colorValue = node.Attributes[STR_DocumentHeaderExpressionColor]?.InnerText;
                        if ((colorValue != null) && (colorValue.Length > 0))
                        {
                            try
                            {
                                int rgb = int.Parse(colorValue, System.Globalization.NumberStyles.AllowHexSpecifier);
                                this.DocumentHeaderExpressionColor = Color.FromArgb(rgb);
                            }
                            catch
                            {
                                // ignored
                            }
                        }

                        // import document separation footer expression 
                        try
                        {
                            this.DocumentFooterExpression = node.Attributes[STR_DocumentFooterExpression].InnerText;
                        }
                        catch
                        {
                            // ignored
                        }

                        // import document footer expression color
                        colorValue = node.Attributes[STR_DocumentFooterExpressionColor]?.InnerText;
                        if ((colorValue != null) && (colorValue.Length > 0))
                        {
                            try
                            {
                                int rgb = int.Parse(colorValue, System.Globalization.NumberStyles.AllowHexSpecifier);
                                this.DocumentFooterExpressionColor = Color.FromArgb(rgb);
                            }
                            catch
                            {
                                // ignored
                            }
                        }

                        // import page visualisation expression
                        try
                        {
                            this.PageFooterExpression = node.Attributes[STR_PageExpression].InnerText;
                        }
                        catch
                        {
                            // ignored
                        }

                        // import page expression color
                        colorValue = node.Attributes[STR_PageExpressionColor]?.InnerText;
                        if ((colorValue != null) && (colorValue.Length > 0))
                        {
                            try
                            {
                                int rgb = int.Parse(colorValue, System.Globalization.NumberStyles.AllowHexSpecifier);
                                this.PageExpressionColor = Color.FromArgb(rgb);
                            }
                            catch
                            {
                                // ignored
                            }
                        }

                        // import capture complete status bar expression
                        try
                        {
                            this.CaptureCompleteStatusBarExpression = node.Attributes[STR_CaptureCompleteStatusBarExpression].InnerText;
                        }
                        catch
                        {
                            // ignored
                        }

                        // import end of save batch status bar expression
                        try
                        {
                            this.EndOfSaveBatchStatusBarExpression = node.Attributes[STR_EndOfSaveBatchStatusBarExpression].InnerText;
                        }
                        catch
                        {
                            // ignored
                        }

                        // include preview location
                        try
                        {
                            this.PreviewOutputFileName = Convert.ToBoolean(node.Attributes[STR_PreviewOutputFileName].InnerText);
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Export settings to XML Element
        /// </summary>
        /// <param name="doc">Owner document</param>
        /// <param name="parentElement">The element to append our settings XML Element to</param>
        /// <returns>XmlElement containing the settings</returns>
        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);
            XmlAttribute attribute;
            XmlElement element = doc.CreateElement(cstBatchVisualisation);

            attribute = doc.CreateAttribute(STR_BracketColor);
            attribute.InnerText = this.VisualisationColor.ToArgb().ToString("X");
            element.Attributes.Append(attribute);

            attribute = doc.CreateAttribute(STR_DocumentHeaderExpression);
            attribute.InnerText = this.DocumentHeaderExpression.ToString();
            element.Attributes.Append(attribute);

            attribute = doc.CreateAttribute(STR_DocumentHeaderExpressionColor);
            attribute.InnerText = this.DocumentHeaderExpressionColor.ToArgb().ToString("X");
            element.Attributes.Append(attribute);

            attribute = doc.CreateAttribute(STR_DocumentFooterExpression);
            attribute.InnerText = this.DocumentFooterExpression.ToString();
            element.Attributes.Append(attribute);

            attribute = doc.CreateAttribute(STR_DocumentFooterExpressionColor);
            attribute.InnerText = this.DocumentFooterExpressionColor.ToArgb().ToString("X");
            element.Attributes.Append(attribute);

            attribute = doc.CreateAttribute(STR_PageExpression);
            attribute.InnerText = this.PageFooterExpression.ToString();
            element.Attributes.Append(attribute);

            attribute = doc.CreateAttribute(STR_PageExpressionColor);
            attribute.InnerText = this.PageExpressionColor.ToArgb().ToString("X");
            element.Attributes.Append(attribute);

            attribute = doc.CreateAttribute(STR_CaptureCompleteStatusBarExpression);
            attribute.InnerText = this.CaptureCompleteStatusBarExpression.ToString();
            element.Attributes.Append(attribute);

            attribute = doc.CreateAttribute(STR_EndOfSaveBatchStatusBarExpression);
            attribute.InnerText = this.EndOfSaveBatchStatusBarExpression.ToString();
            element.Attributes.Append(attribute);

            attribute = doc.CreateAttribute(STR_PreviewOutputFileName);
            attribute.InnerText = this.PreviewOutputFileName.ToString();
            element.Attributes.Append(attribute);

            return new XmlElement[] { element };
        }
        #endregion
    }
}
