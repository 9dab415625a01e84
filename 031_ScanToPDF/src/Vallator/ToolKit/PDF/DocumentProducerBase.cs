using System;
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

        /// <summary>
        /// Whether the build asks for the production stamp on the pages, and its text.
        /// </summary>
        protected bool StampProduct
        {
            get { return buildEventArgs != null && buildEventArgs.StampIt; }
        }

        protected string ProductionStamp
        {
            get { return buildEventArgs != null ? buildEventArgs.ProductionStamp : null; }
        }

        public virtual bool Initialize(BuildOutputDocumentEventArgs evArgs)
        {
            buildEventArgs = evArgs;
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
