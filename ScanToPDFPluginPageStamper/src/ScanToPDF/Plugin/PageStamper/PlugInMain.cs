using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using PdfSharp.Pdf;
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
        /// The page's content (its image and text layer) shrunk by the resizing factor and put in the corner, or the
        /// centre, that the positioning mode says, which leaves room for the stamps.
        /// </summary>
        private void ShrinkPageContent(PDFStampingEventArgs e)
        {
            PDFProducer producer = e.DocumentProducer as PDFProducer;
            if (producer == null || producer.outputPDFDoc == null || e.PageNumber < 1 || e.PageNumber > producer.outputPDFDoc.Document.PageCount)
                return;
            PdfPage page = producer.outputPDFDoc.Document.Pages[e.PageNumber - 1];
            double scale = 1.0 / PlugInSettings.ImageResizingFactor;
            double spareWidth = page.Width.Point * (1 - scale), spareHeight = page.Height.Point * (1 - scale);
            ImagePositioningMode mode = PlugInSettings.ImagePositioningMode;
            // PDF coordinates start at the bottom left.
            double dx = mode == ImagePositioningMode.Centered ? spareWidth / 2 : mode == ImagePositioningMode.TopRight || mode == ImagePositioningMode.BottomRight ? spareWidth : 0;
            double dy = mode == ImagePositioningMode.Centered ? spareHeight / 2 : mode == ImagePositioningMode.TopLeft || mode == ImagePositioningMode.TopRight ? spareHeight : 0;
            page.Contents.PrependContent().CreateStream(Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "q {0} 0 0 {0} {1} {2} cm\n", scale, dx, dy)));
            page.Contents.AppendContent().CreateStream(Encoding.ASCII.GetBytes("Q\n"));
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
            if (PlugInSettings.ImageResizingFactor > 1f)
                ShrinkPageContent(e);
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
