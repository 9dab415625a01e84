using ScanToPDF;
using System;
using System.Xml;
using O2S.Components.PDFRender4NET;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Drawing.Printing;
using System.Linq;

namespace ScanToPDF.Plugin.FilePrint
{
	/// <summary>
	/// The file print plugin settings.
	/// Handles the plugin's xml document import/export requirements.
	/// </summary>
	public class FilePrintSettings : ScanToPDFPlugInSettings<PlugInMain, IScanToPDF>
    {
        #region Private Constants

        /// <summary>
        /// A constant to utilize when 
        /// you wish to use dynamic printer naming -- you may wish to specify
        /// your own, but the aim of this keyword is that there can be no
        /// printer with this name.
        /// </summary>
        public const string DynamicPrinterNameCode = "Dynamic";

        private const string STR_Document = "Document";
        private const string STR_Printer = "Printer";
        private const string STR_PrintPreview = "PrintPreview";
        private const string STR_PrinterName = "PrinterName";
        private const string STR_AutoRotate = "AutoRotate";
        private const string STR_CancelPrintIfInvalid = "CancelPrintIfInvalid";
        private const string STR_StopIfPrintCancelled = "StopIfPrintCancelled";
        private const string STR_PrintTrigger = "PrintTrigger";
        private const string STR_OnOffOptionVisibleOnUI = "OnOffOptionVisibleOnUI";
        private const string STR_ManualPrintVisibleOnUI = "ManualPrintVisibleOnUI";
        private const string STR_ShowPrinterSelectionDialog = "ShowPrinterSelectionDialog";
        private const string STR_ShowPrintOnlySaveButton = "ShowPrintOnlySaveButton";
        private const string STR_PrintOnlySaveButtonIsDefault = "PrintOnlySaveButtonIsDefault";

        #endregion Private Constants

        #region Public Properties

        /// <summary>
        /// True if the RAW scan should be displayed in preview before printing
        /// </summary>
        public bool PrintPreview
        {
            get;
            set;
        }

        /// <summary>
        /// The name of the printer to use.
        /// </summary>
        public string PrinterName
        {
            get;
            set;
        }

        public string DynamicPrinterName
        {
            get;
            set;
        }

        /// <summary>
        /// True if the RAW scan should be auto-rotated
        /// </summary>
        public bool AutoRotate
        {
            get;
            set;
        }

        /// <summary>
        /// True if the printing loop should be stopped if the result of the plugin is
        /// that the printing was cancelled during printing (e.g. an exception or if the
        /// result of the print preview is to cancel).
        /// </summary>
        public bool StopIfPrintCancelled
        {
            get;
            set;
        }

        /// <summary>
        /// If true, the print job will be cancelled if any page in the scan job is invalid.
        /// </summary>
        public bool CancelPrintIfInvalid
        {
            get;
            set;
        }

        /// <summary>
        /// The action on which printing should automatically occur
        /// (e.g. at the start of the scan)
        /// </summary>
        public EventTriggerId AutoPrintTrigger
        {
            get;
            set;
        }

        /// <summary>
        /// True if by design the user interface should have an
        /// option to switch off automatic printing
        /// </summary>
        public bool OnOffOptionVisibleOnUI
        {
            get;
            set;
        }

        /// <summary>
        /// True if the user should be able to select the printer to use.
        /// </summary>
        public bool ShowPrinterSelectionDialog
        {
            get;
            set;
        }

        /// <summary>
        /// True if the UI should show the option to print only on save
        /// </summary>
        public bool ShowPrintOnlySaveButton
        {
            get;
            set;
        }

        /// <summary>
        /// True if the UI should print only on save by default
        /// </summary>
        public bool PrintOnlySaveButtonIsDefault
        {
            get;
            set;
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="plugInMain"></param>
        public FilePrintSettings(PlugInMain plugInMain)
            : base(plugInMain.ScanToPDFInstance, plugInMain, plugInMain.ScanToPDFInstance)
        {
            SetDefaults();
        }

        #endregion Constructors

        #region Public Methods - Implementation of IPluginSettings

        public override void SetDefaults()
        {
            base.SetDefaults();
            Enabled = true;
            PrintPreview = true;
            PrinterName = string.Empty;
            AutoRotate = false;
            StopIfPrintCancelled = false;
            AutoPrintTrigger = EventTriggerId.None;
            OnOffOptionVisibleOnUI = true;
            ShowPrinterSelectionDialog = true;
            ShowPrintOnlySaveButton = true;
            PrintOnlySaveButtonIsDefault = false;
        }

        public override IPlugInSettings Create()
        {
            return new FilePrintSettings(MasterInstance);
        }

        public override void ImportFromXmlElement(XmlDocument doc, XmlElement element)
        {
            base.ImportFromXmlElement(doc, element);
            if (element != null)
            {
                foreach (XmlNode documentNode in element.ChildNodes)
                {
                    if (documentNode.Name == STR_Document)
                    {
                        try
                        {
                            PrinterName = documentNode.Attributes[STR_PrinterName].InnerText;
                            PrintPreview = Convert.ToBoolean(documentNode.Attributes[STR_PrintPreview].InnerText);
                            AutoRotate = Convert.ToBoolean(documentNode.Attributes[STR_AutoRotate].InnerText);
                            StopIfPrintCancelled = Convert.ToBoolean(documentNode.Attributes[STR_StopIfPrintCancelled].InnerText);

                            try
                            {
                                CancelPrintIfInvalid = Convert.ToBoolean(documentNode.Attributes[STR_CancelPrintIfInvalid].InnerText);
                            }
                            catch
                            {
                                // Ignore exception, exists only in later version of plugin
                            }

                            try
                            {
                                AutoPrintTrigger = (EventTriggerId)Enum.Parse(typeof(EventTriggerId), documentNode.Attributes[STR_PrintTrigger].InnerText, true);
                            }
                            catch
                            {
                                // Ignore exception, we will use default value instead.
                            }

                            OnOffOptionVisibleOnUI = bool.Parse(documentNode.Attributes[STR_OnOffOptionVisibleOnUI].InnerText);
                            ShowPrinterSelectionDialog = bool.Parse(documentNode.Attributes[STR_ShowPrinterSelectionDialog].InnerText);
                            PrinterName = documentNode.Attributes[STR_PrinterName].InnerText;
                            try
                            {
                                ShowPrintOnlySaveButton = bool.Parse(documentNode.Attributes[STR_ShowPrintOnlySaveButton].InnerText);
                            }
                            catch
                            {
                                // Ignore exception, exists only in later version of plugin
                            }

                            try
                            {
                                PrintOnlySaveButtonIsDefault = bool.Parse(documentNode.Attributes[STR_PrintOnlySaveButtonIsDefault].InnerText);
                            }
                            catch
                            {
                                // Ignore exception, exists only in later version of plugin
                            }
                        }
                        catch
                        {
                            // Ignore errors, we are using the default values
                        }
                        
                        foreach (XmlNode node in documentNode.ChildNodes)
                        {
                            if (node.Name == STR_Printer)
                            {
                                DynamicPrinterName = node.InnerText;
                                break;
                            }
                        }
                    }
                }
            }
        }

        public override XmlElement[] ExportToXmlElements(XmlDocument doc, XmlElement parentElement)
        {
            base.ExportToXmlElements(doc, parentElement);

            XmlElement node = doc.CreateElement(FilePrintSettings.STR_Document);
            XmlAttribute attr;

            attr = doc.CreateAttribute(FilePrintSettings.STR_PrinterName);
            attr.InnerText = PrinterName;
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(FilePrintSettings.STR_CancelPrintIfInvalid);
            attr.InnerText = CancelPrintIfInvalid.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(FilePrintSettings.STR_PrintPreview);
            attr.InnerText = PrintPreview.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(FilePrintSettings.STR_AutoRotate);
            attr.InnerText = AutoRotate.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(FilePrintSettings.STR_StopIfPrintCancelled);
            attr.InnerText = StopIfPrintCancelled.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(FilePrintSettings.STR_PrintTrigger);
            attr.InnerText = AutoPrintTrigger.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(FilePrintSettings.STR_OnOffOptionVisibleOnUI);
            attr.InnerText = OnOffOptionVisibleOnUI.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(FilePrintSettings.STR_ShowPrinterSelectionDialog);
            attr.InnerText = ShowPrinterSelectionDialog.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(FilePrintSettings.STR_ShowPrintOnlySaveButton);
            attr.InnerText = ShowPrintOnlySaveButton.ToString();
            node.Attributes.Append(attr);

            attr = doc.CreateAttribute(FilePrintSettings.STR_PrintOnlySaveButtonIsDefault);
            attr.InnerText = PrintOnlySaveButtonIsDefault.ToString();
            node.Attributes.Append(attr);

            XmlElement chnode = doc.CreateElement(FilePrintSettings.STR_Printer);
            chnode.InnerText = DynamicPrinterName;
            node.AppendChild(chnode);

            return new XmlElement[] { node };
        }

        #endregion Public Methods - Implementation of IPluginSettings
    }
}
