using System;
using System.Drawing;
using ScanToPDF;
using ScanToPDF.Core;
using ScanToPDF.Plugin;

namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// What every document producer shares: the core, the build's event arguments and the progress handler of the UI.
    /// </summary>
    public abstract class DocumentProducerBase : IDocumentProducer
    {
        protected IScanToPDF scanToPDFInstance;
        protected BuildOutputDocumentEventArgs buildEventArgs;
        protected EventHandler<PDFProgressEventArgs> PDFProgressEvent;
        protected PDFPreferences ActivePDFPreferences;
        protected EventHandler<PDFStampingEventArgs> PDFStampingEvent;
        protected EventHandler<BookmarkingEventArgs> PDFBookmarkingEvent;
        protected bool CreatedByScanToPDF;

        /// <summary>Whether the page images carry the product stamp, and its text (from the build's event arguments).</summary>
        protected bool StampProduct;
        protected string ProductionStamp;

        public virtual bool Initialize(BuildOutputDocumentEventArgs evArgs)
        {
            buildEventArgs = evArgs;
            StampProduct = evArgs.StampIt;
            ProductionStamp = evArgs.ProductionStamp;
            scanToPDFInstance = evArgs.ScanToPDFInstance;
            PDFProgressEvent = scanToPDFInstance != null && scanToPDFInstance.ScanToPDFUI != null
                ? scanToPDFInstance.ScanToPDFUI.GetProgressEventHandler(UIEvent.BuildPDF) : null;
            return true;
        }

        public abstract bool CreateAppendDoc(ScanToPDFDocument outputDocument, PDFPreferences pdfPreferences, out SaveCancellationReason cancellationReason);

        public abstract bool BuildTheDocument(ScanToPDFDocument outputDocument, PDFPreferences pdfPreferences, out SaveCancellationReason saveCancellationReason);

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Draws the product stamp across the bitmap: the text at 45 degrees from a third of the width.
        /// </summary>
        protected void WatermarkBitmap(Bitmap bm)
        {
            using (Graphics g = Graphics.FromImage(bm))
            using (Font font = new Font("Arial", 44, FontStyle.Bold))
            {
                g.RotateTransform(45);
                g.DrawString(ProductionStamp, font, Brushes.Black, bm.Width / 3, 10);
            }
        }

        /// <summary>
        /// Hands the progress or error to the UI's handler; the arguments come back with what the UI set (a password).
        /// </summary>
        protected PDFProgressEventArgs RaiseProgress(PDFProgressEventArgs.ActionType action, string fileName, Exception exception, int currentValue, int maxValue)
        {
            PDFProgressEventArgs args = new PDFProgressEventArgs(scanToPDFInstance, action, null, 0, maxValue, 1, currentValue);
            args.FileName = fileName;
            args.Exception = exception;
            if (PDFProgressEvent != null)
            {
                if (scanToPDFInstance.ScanToPDFUI != null)
                    scanToPDFInstance.ScanToPDFUI.ExecuteUIAction(() => PDFProgressEvent(this, args));
                else
                    PDFProgressEvent(this, args);
            }
            return args;
        }
    }
}
