using System;
using System.Reflection;
using Vallator.ToolKit.PDF;
using static ScanToPDF.ScanToPDFModule;

namespace ScanToPDF.Plugin.PageStamper
{
    /// <summary>
    /// Draws the stamp zones of its settings (text, barcode, mask) on each page of the output PDF as it is built.
    /// </summary>
    public sealed class PlugInMain : ScanToPDFPlugInWithSettingsBase<PageStamperSettings, PageStamperSettingsPage, PlugInMain>, IScanToPDFPlugInSettings
    {
        public PlugInMain()
            : base(Assembly.GetExecutingAssembly(), "PageStamper", "Page Stamper", ScanToPDFModuleID.PDFdocument, true, true)
        {
        }

        public override void Load(object sender, PlugInLoadEventArgs e)
        {
            base.Load(sender, e);
            PlugInSettings = new PageStamperSettings(this);
            e.ScanToPDFInstance.plugInPDFPageStamping += StampPage;
        }

        public override void Unload(object sender, PlugInUnloadEventArgs e)
        {
            base.Unload(sender, e);
            e.ScanToPDFInstance.plugInPDFPageStamping -= StampPage;
        }

        /// <summary>
        /// Each stamp whose condition holds (and, for a first-page stamp, on the first page) drawn on the page.
        /// </summary>
        private void StampPage(object sender, PDFStampingEventArgs e)
        {
            if (!IsActive)
            {
                if (ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, string.Format("Plugin disabled -> Skip [{1}] ({0})", e.ScanToPDFInstance.DocumentProfile, "PDFPageStamping"));
                return;
            }
            if (e.Page == null || e.Page.PDFPage == null)
                return;
            foreach (IPDFStamp stamp in PlugInSettings.StampFieldList)
            {
                PDFStamp pdfStamp = stamp as PDFStamp;
                if (pdfStamp != null && pdfStamp.FirstPageOnly && e.PageNumber != 1)
                    continue;
                if (pdfStamp != null && !string.IsNullOrEmpty(pdfStamp.Condition))
                {
                    // The page number is known to the condition as to the stamp's text.
                    ScanToPDFVariableCollection context = new ScanToPDFVariableCollection();
                    context.Add("pagenumber", new ScanToPDFVariable("pagenumber", e.PageNumber));
                    Vallator.Parsers.ExpressionParser parser = ScanToPDFInstance.GetExpressionParser(pdfStamp.Condition, context);
                    parser.ContextualDocument = e.Document;
                    parser.ContextualPage = e.Page;
                    bool stampIt;
                    if (!parser.TryParseCondition(out stampIt))
                    {
                        if (ScanToPDFInstance.TraceSwitch.TraceError)
                            ScanToPDFInstance.WriteLine(InternalName, "Error parsing condition: " + pdfStamp.Condition);
                        stampIt = true;
                    }
                    if (!stampIt)
                        continue;
                }
                if (!stamp.DrawOnPDFPage(ScanToPDFInstance, e.DocumentProducer, e.Page, e) && ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    ScanToPDFInstance.WriteLine(InternalName, "Nothing stamped for " + stamp.Name);
            }
        }
    }
}
