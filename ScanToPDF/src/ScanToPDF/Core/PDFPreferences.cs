using System;
using System.Text;
using System.Xml;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// Preferences of the PDF output: document information, security, viewer preferences, version and save format.
    /// </summary>
    public class PDFPreferences
    {
        public string author = string.Empty;
        public string title = string.Empty;
        public string subject = string.Empty;
        public string keywords = string.Empty;
        public bool embedInfo = false;

        public bool UseSecurity { get; set; }
        public string MasterPassword { get; set; }
        public string UserPassword { get; set; }
        public bool AllowPrint { get; set; }
        public bool AllowFullQualityPrint { get; set; }
        public bool AllowAssembleDocument { get; set; }
        public bool AllowModifyDocument { get; set; }
        public bool AllowExtractContent { get; set; }
        public bool AllowAccessibilityExtractContent { get; set; }
        public bool AllowInteractiveEdit { get; set; }

        public PDFDisplayMode displayMode = PDFDisplayMode.DisplayNone;
        public PDFPageLayout pageLayout = PDFPageLayout.SinglePage;
        public bool fitWindow = false;
        public bool centerWindow = false;
        public bool hideMenubar = false;
        public bool hideToolbar = false;
        public bool hideWindowUI = false;
        public PDFVersion pdfVersion = PDFVersion.ePDFVersion14;

        public bool Linearised { get; set; }
        public PDFDocumentSaveFormat PDFDocumentSaveFormat { get; set; }

        public PDFPreferences()
        {
            UseSecurity = false;
            MasterPassword = string.Empty;
            UserPassword = string.Empty;
            AllowPrint = true;
            AllowFullQualityPrint = true;
            AllowAssembleDocument = true;
            AllowModifyDocument = true;
            AllowExtractContent = true;
            AllowAccessibilityExtractContent = true;
            AllowInteractiveEdit = true;
            Linearised = false;
            PDFDocumentSaveFormat = PDFDocumentSaveFormat.PDFRegular;
        }

        internal void ImportFromXmlElement(XmlElement element)
        {
            author = SettingsXml.Get(element, "author", author);
            title = SettingsXml.Get(element, "title", title);
            subject = SettingsXml.Get(element, "subject", subject);
            keywords = SettingsXml.Get(element, "keywords", keywords);
            embedInfo = SettingsXml.Get(element, "embedInfo", embedInfo);
            UseSecurity = SettingsXml.Get(element, "useSecurity", UseSecurity);
            MasterPassword = Unmask(SettingsXml.Get(element, "masterPassword", Mask(MasterPassword)));
            UserPassword = Unmask(SettingsXml.Get(element, "userPassword", Mask(UserPassword)));
            AllowPrint = SettingsXml.Get(element, "allowPrint", AllowPrint);
            AllowFullQualityPrint = SettingsXml.Get(element, "allowFullQualityPrint", AllowFullQualityPrint);
            AllowAssembleDocument = SettingsXml.Get(element, "allowAssembleDocument", AllowAssembleDocument);
            AllowModifyDocument = SettingsXml.Get(element, "allowModifyDocument", AllowModifyDocument);
            AllowExtractContent = SettingsXml.Get(element, "allowExtractContent", AllowExtractContent);
            AllowAccessibilityExtractContent = SettingsXml.Get(element, "allowAccessibilityExtractContent", AllowAccessibilityExtractContent);
            AllowInteractiveEdit = SettingsXml.Get(element, "allowInteractiveEdit", AllowInteractiveEdit);
            displayMode = SettingsXml.Get(element, "displayMode", displayMode);
            pageLayout = SettingsXml.Get(element, "pageLayout", pageLayout);
            fitWindow = SettingsXml.Get(element, "fitWindow", fitWindow);
            centerWindow = SettingsXml.Get(element, "centerWindow", centerWindow);
            hideMenubar = SettingsXml.Get(element, "hideMenubar", hideMenubar);
            hideToolbar = SettingsXml.Get(element, "hideToolbar", hideToolbar);
            hideWindowUI = SettingsXml.Get(element, "hideWindowUI", hideWindowUI);
            pdfVersion = SettingsXml.Get(element, "pdfVersion", pdfVersion);
            Linearised = SettingsXml.Get(element, "linearised", Linearised);
            PDFDocumentSaveFormat = SettingsXml.Get(element, "saveFormat", PDFDocumentSaveFormat);
        }

        internal XmlElement ExportToXmlElement(XmlDocument doc, string name)
        {
            XmlElement element = doc.CreateElement(name);
            SettingsXml.Set(element, "author", author);
            SettingsXml.Set(element, "title", title);
            SettingsXml.Set(element, "subject", subject);
            SettingsXml.Set(element, "keywords", keywords);
            SettingsXml.Set(element, "embedInfo", embedInfo);
            SettingsXml.Set(element, "useSecurity", UseSecurity);
            SettingsXml.Set(element, "masterPassword", Mask(MasterPassword));
            SettingsXml.Set(element, "userPassword", Mask(UserPassword));
            SettingsXml.Set(element, "allowPrint", AllowPrint);
            SettingsXml.Set(element, "allowFullQualityPrint", AllowFullQualityPrint);
            SettingsXml.Set(element, "allowAssembleDocument", AllowAssembleDocument);
            SettingsXml.Set(element, "allowModifyDocument", AllowModifyDocument);
            SettingsXml.Set(element, "allowExtractContent", AllowExtractContent);
            SettingsXml.Set(element, "allowAccessibilityExtractContent", AllowAccessibilityExtractContent);
            SettingsXml.Set(element, "allowInteractiveEdit", AllowInteractiveEdit);
            SettingsXml.Set(element, "displayMode", displayMode);
            SettingsXml.Set(element, "pageLayout", pageLayout);
            SettingsXml.Set(element, "fitWindow", fitWindow);
            SettingsXml.Set(element, "centerWindow", centerWindow);
            SettingsXml.Set(element, "hideMenubar", hideMenubar);
            SettingsXml.Set(element, "hideToolbar", hideToolbar);
            SettingsXml.Set(element, "hideWindowUI", hideWindowUI);
            SettingsXml.Set(element, "pdfVersion", pdfVersion);
            SettingsXml.Set(element, "linearised", Linearised);
            SettingsXml.Set(element, "saveFormat", PDFDocumentSaveFormat);
            return element;
        }

        // Passwords are kept out of plain sight in the file (base 64); this is no protection.
        private static string Mask(string text)
        {
            return string.IsNullOrEmpty(text) ? string.Empty : Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        private static string Unmask(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(text));
            }
            catch (FormatException)
            {
                return text;
            }
        }
    }
}
