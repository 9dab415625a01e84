/*
 * Writes the included pages of a scanned document to a TIFF file, either as a new file or merged
 * into an existing one. For a new or overwritten file, GDI+ writes a multi-frame TIFF; if GDI+
 * throws NotImplementedException, FreeImage opens a new multipage file and writes it instead. For
 * appends, CreateAppendDoc first opens the existing file into the shared outputTIFDib handle, and
 * BuildTheDocument then inserts the pages at the chosen position and closes it. Dispose closes any
 * handle still open. When StampProduct is set, every page is copied and watermarked before it is
 * written.
 */
using FreeImageAPI;
using Vallator.ToolKit.PDF;
using ScanToPDF;
using ScanToPDF.Core;
using ScanToPDF.Plugin;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Vallator.ToolKit.TIF
{
    internal class TifDocumentProducer : DocumentProducerBase
    {
        /// <summary>
        /// Set once, from the FreeImage initialisation result in the constructor; Initialize
        /// refuses to proceed when it is false.
        /// </summary>
        public bool IsEngineAvailable;
        private readonly string plugInFolder;
        private System.Version _EngineVersion;

        public System.Version EngineVersion => _EngineVersion;

        public TifDocumentProducer(string plugInFolder)
        {
            this.plugInFolder = plugInFolder;

            scanToPDFInstance = null;
            PDFProgressEvent = null;
            PDFStampingEvent = null;
            PDFBookmarkingEvent = null;
            ActivePDFPreferences = null;
            CreatedByScanToPDF = false;

            IsEngineAvailable = FreeImage.Initialise(plugInFolder, out _EngineVersion);

            // Starts with no open multipage handle, so Dispose and BuildTheDocument skip closing
            // until CreateAppendDoc or the fallback opens one.
            outputTIFDib.SetNull();
        }

        public override void Dispose()
        {
            base.Dispose();

            if (!outputTIFDib.IsNull)
            {
                FreeImage.CloseMultiBitmapEx(ref outputTIFDib);
                outputTIFDib.SetNull();
            }
        }

        public override bool Initialize(BuildOutputDocumentEventArgs evArgs)
        {
            // Without the FreeImage engine the base initialisation is never run, and false is
            // returned.
            return IsEngineAvailable ? base.Initialize(evArgs) : false;
        }

        public override bool BuildTheDocument(ScanToPDFDocument outputDocument, PDFPreferences pdfPreferences, out SaveCancellationReason saveCancellationReason)
        {
            saveCancellationReason = SaveCancellationReason.None;
            bool success = false;

            // A fresh file is written when overwriting is requested or when there is nothing to
            // append to; otherwise only the FreeImage phase below can run.
            if (outputDocument.AppendChoice == AppendChoice.OverWrite || !File.Exists(outputDocument.OutputFilePath))
            {
                if (!outputTIFDib.IsNull)
                {
                    try { FreeImage.CloseMultiBitmapEx(ref outputTIFDib); }
                    catch { }
                }

                // A failed delete is only traced, and the build goes on.
                try { File.Delete(outputDocument.OutputFilePath); }
                catch (Exception e)
                {
                    string innerException = e.InnerException != null ? e.InnerException.Message : string.Empty;
                    if (ScanToPDFCore.StaticTraceSwitch.TraceError)
                        ScanToPDFCore.StaticWriteLine(string.Format("Error deleting file '{0}' ({1}: {2}", outputDocument.OutputFilePath, e.Message, innerException));
                }

                outputDocument.DeleteOutputFile();

                Bitmap firstPage = null;
                ImageCodecInfo info = GetCodecInfo("image/tiff");

                // Despite its name, this holds the GDI+ Compression encoder value: 2 is
                // EncoderValue.CompressionLZW and 4 is EncoderValue.CompressionCCITT4.
                long bitdepth = 2;

                System.Drawing.Imaging.Encoder enc = System.Drawing.Imaging.Encoder.SaveFlag;

                // Slot 0 carries the SaveFlag (multi-frame start, next page, or flush) and slot 1
                // the compression; both are replaced for each frame.
                EncoderParameters ep = new EncoderParameters(2);

                ep.Param[0] = new EncoderParameter(enc, (long)EncoderValue.MultiFrame);
                try
                {
                    int pagenum = 0;
                    foreach (ScanToPDFPage page in outputDocument)
                    {
                        if ((page != null) && (page.IncludeInOutputDocument))
                        {
                            // The first included page opens the file even when earlier entries
                            // were skipped: if page 0 is excluded and page 1 included, pagenum is
                            // 1 but firstPage is still null.
                            if (pagenum == 0 || firstPage == null)
                            {
                                firstPage = GrabBitmap(page);
                                bitdepth = 2;

                                // CCITT4 is chosen only for 1-bit pages; every other format gets
                                // LZW. With stamping, the copy made by new Bitmap(Image) is
                                // 32bppArgb, so it gets LZW.
                                if (firstPage.PixelFormat == PixelFormat.Format1bppIndexed)
                                    bitdepth = 4;
                                else if (firstPage.PixelFormat == PixelFormat.Format4bppIndexed)
                                    bitdepth = 2;
                                ep.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, bitdepth);
                                firstPage.Save(outputDocument.OutputFilePath, info, ep);
                            }
                            else
                            {
                                ep.Param[0] = new EncoderParameter(enc, (long)EncoderValue.FrameDimensionPage);
                                Bitmap nextPage = GrabBitmap(page);
                                bitdepth = 2;

                                if (nextPage.PixelFormat == PixelFormat.Format1bppIndexed)
                                    bitdepth = 4;
                                ep.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, bitdepth);
                                firstPage.SaveAdd(nextPage, ep);
                                // Only stamped pages are private copies from GrabBitmap; unstamped
                                // bitmaps belong to the page and are left alone.
                                if (StampProduct)
                                    nextPage.Dispose();
                            }
                        }
                        // pagenum counts every enumerated entry, excluded ones too, so the flush
                        // runs on the last entry even when that page is skipped: with 3 entries,
                        // it runs at index 2.
                        if (pagenum == outputDocument.Count - 1 && firstPage != null)
                        {
                            ep.Param[0] = new EncoderParameter(enc, (long)EncoderValue.Flush);
                            bitdepth = 2;
                            ep.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, bitdepth);
                            firstPage.SaveAdd(ep);
                        }
                        pagenum++;
                    }
                }
                catch (NotImplementedException)
                {
                    // GDI+ under Mono (libgdiplus) writes neither several frames nor 1-bit pages into a TIFF: there
                    // FreeImage writes the new file, with the pages added below.
                    outputDocument.DeleteOutputFile();
                    // The new empty multipage file is filled by the FreeImage loop below, which
                    // appends every included page.
                    outputTIFDib = FreeImage.OpenMultiBitmapEx(outputDocument.OutputFilePath);
                }
                // Reported as success even when the fallback was taken; the FreeImage close result
                // below can also set it.
                success = true;
            }

            // A handle is open here after the fallback, or when CreateAppendDoc opened an existing
            // file for appending.
            if (!outputTIFDib.IsNull)
            {
                // The page count before any insert is the upper limit for InsertionPageNumber.
                int existingPages = FreeImageAPI.FreeImage.GetPageCount(outputTIFDib);
                int pagesAdded = 0;
                foreach (ScanToPDFPage page in outputDocument)
                {
                    if ((page != null) && (page.IncludeInOutputDocument))
                    {
                        Bitmap pageBitmap = GrabBitmap(page);
                        FIBITMAP pageToAddFI = FreeImageAPI.FreeImage.CreateFromBitmap(pageBitmap);
                        if (StampProduct)
                            pageBitmap.Dispose();

                        // InsertAtStart inserts at pagesAdded, so the new pages keep their order
                        // at indices 0, 1, 2 ahead of the old ones.
                        if (outputDocument.AppendChoice == AppendChoice.InsertAtEnd || outputDocument.AppendChoice == AppendChoice.OverWrite)
                            FreeImageAPI.FreeImage.AppendPage(outputTIFDib, pageToAddFI);
                        else if (outputDocument.AppendChoice == AppendChoice.InsertAtStart)
                            FreeImageAPI.FreeImage.InsertPage(outputTIFDib, pagesAdded, pageToAddFI);
                        else if (outputDocument.AppendChoice == AppendChoice.InsertAfterPage)
                        {
                            // An out-of-range position is clamped, and the clamped value is
                            // written back to the document: with 5 existing pages and
                            // InsertionPageNumber 7, the pages go to indices 5, 6, and so on.
                            if (outputDocument.InsertionPageNumber > existingPages)
                                outputDocument.InsertionPageNumber = existingPages;

                            // Adding pagesAdded places each new page after the one inserted before
                            // it.
                            FreeImage.InsertPage(outputTIFDib, outputDocument.InsertionPageNumber + pagesAdded, pageToAddFI);
                        }
                        // The single-page FreeImage bitmap is released after each insert, so only
                        // the multipage handle stays open.
                        FreeImage.Unload(pageToAddFI);

                        pagesAdded++;
                    }
                }
                // Closing writes the changes; a false result does not clear a success already set
                // by the GDI+ phase.
                if (FreeImage.CloseMultiBitmapEx(ref outputTIFDib))
                {
                    success = true;
                }
            }
            return success;
        }

        public override bool CreateAppendDoc(ScanToPDFDocument outputDocument, PDFPreferences pdfPreferences, out SaveCancellationReason cancellationReason)
        {
            bool continueProcessing = true;

            cancellationReason = SaveCancellationReason.None;

            if (scanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                scanToPDFInstance.WriteLine(string.Format("AppendTIFDocument('{0}')", outputDocument.OutputFilePath));
            }

            var outputArgs = new DocumentOperationEventArgs(scanToPDFInstance, outputDocument, 0, null);

            // Plug-ins get a chance to cancel before the existing file is opened.
            scanToPDFInstance.TriggerSpecificPlugInEvent("plugInDocumentOperation", outputArgs, EventTriggerId.BeforeAppendOperation);

            if (outputArgs.Cancel)
            {
                return false;
            }

            Exception e = null;

            // The opened handle is kept in the field for BuildTheDocument's insertion phase.
            try { outputTIFDib = FreeImage.OpenMultiBitmapEx(outputDocument.OutputFilePath); }
            catch (Exception oe)
            {
                e = oe;
            }
            // A failed open is reported only through the progress event, with the exception and
            // file name attached.
            if (outputTIFDib.IsNull || (e != null))
            {
                if (PDFProgressEvent != null)
                {
                    PDFProgressEventArgs pd = new PDFProgressEventArgs(scanToPDFInstance, PDFProgressEventArgs.ActionType.LoadPDF);
                    pd.minValue = 0;
                    pd.step = 1;
                    pd.Exception = e;
                    pd.FileName = outputDocument.OutputFilePath;
                    PDFProgressEvent(this, pd);
                }
            }
            if (!outputTIFDib.IsNull && scanToPDFInstance.TraceSwitch.TraceVerbose)
            {
                int numExistingPages = FreeImageAPI.FreeImage.GetPageCount(outputTIFDib);
                if (numExistingPages > 0)
                    scanToPDFInstance.WriteLine(string.Format("Existing pages={0}", numExistingPages));
                else
                    scanToPDFInstance.WriteLine("No existing pages founds");
            }
            // Returns true whenever no plug-in cancelled, even if the open failed;
            // BuildTheDocument then finds no handle and, for an existing file not being
            // overwritten, returns false.
            return continueProcessing;
        }

        /// <summary>
        /// Return a bitmap appropriate to the current product mode (if we are stamping)
        /// </summary>
        private Bitmap GrabBitmap(ScanToPDFPage pageToAdd)
        {
            Bitmap theBitmap = null;

            // When stamping, the page is copied so the watermark never touches the page's own
            // bitmap, and callers must dispose only these copies. A failed watermark is swallowed,
            // so the page is still written without the stamp.
            if (StampProduct)
            {
                theBitmap = new Bitmap(pageToAdd.Bitmap);
                try { WatermarkBitmap(theBitmap); }
                catch { }
            }
            else
                theBitmap = pageToAdd.Bitmap;

            return theBitmap;
        }

        private void WatermarkBitmap(Bitmap bm)
        {
            // The text starts a third of the way across the image in rotated coordinates: a
            // 2400-pixel-wide page gives x = 800, y = 10.
            Point ptWaterMark = new Point(bm.Width / 3, 10);

            using (Graphics g = Graphics.FromImage(bm))
            {
                using (Font font = new System.Drawing.Font("Arial", 44, FontStyle.Bold))
                {
                    // The text is drawn at 45 degrees, and the rotation is undone afterwards.
                    g.RotateTransform(45);
                    g.DrawString(ProductionStamp, font, System.Drawing.Brushes.Black, ptWaterMark.X, ptWaterMark.Y);
                    g.RotateTransform(-45);
                }
            }
        }


        private ImageCodecInfo GetCodecInfo(string codec)
        {
            ImageCodecInfo info = null;
            // Returns the first GDI+ encoder whose MIME type matches exactly, or null if none
            // does.
            foreach (ImageCodecInfo ici in ImageCodecInfo.GetImageEncoders())
            {
                if (ici.MimeType == codec)
                {
                    info = ici;
                    break;
                }
            }
            return info;
        }

        /// <summary>
        /// The FreeImage multipage handle shared by CreateAppendDoc, BuildTheDocument and Dispose;
        /// a null value means no TIFF is open through FreeImage.
        /// </summary>
        private FIMULTIBITMAP outputTIFDib;
    }
}
