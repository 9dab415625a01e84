using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using ScanToPDF;
using ScanToPDF.Core;
using ScanToPDF.Plugin;

namespace Vallator.ToolKit.PDF
{
    /// <summary>
    /// Writes the pages as images into a PDF (a new one, or an existing one at the place asked), with the page's recognised
    /// words as an invisible text layer, and the document information, security, viewer preferences and version of the PDF preferences.
    /// </summary>
    public class PDFProducer : DocumentProducerBase
    {
        private const string TextLayerFont = "DejaVu Sans";

        /// <summary>
        /// The PDF being built: the existing file opened by CreateAppendDoc, else a new document.
        /// </summary>
        private PdfDocument pdfDocument;

        private O2S.Components.PDF4NET.PDFDocument pdf4netDocument;

        /// <summary>
        /// The PDF being built as the plug-ins see it (the PDF4NET document over it, its pages and bookmarks); null when there is none.
        /// </summary>
        public O2S.Components.PDF4NET.PDFDocument outputPDFDoc
        {
            get
            {
                if (pdfDocument == null)
                    return null;
                if (pdf4netDocument == null || pdf4netDocument.Document != pdfDocument)
                    pdf4netDocument = new O2S.Components.PDF4NET.PDFDocument(pdfDocument);
                return pdf4netDocument;
            }
        }

        private static readonly object fontLock = new object();

        public PDFProducer()
        {
            lock (fontLock)
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new PDFFontResolver();
        }

        /// <summary>
        /// Opens the existing output file for changes, asking the UI for the password when it is protected.
        /// </summary>
        public override bool CreateAppendDoc(ScanToPDFDocument outputDocument, PDFPreferences pdfPreferences, out SaveCancellationReason cancellationReason)
        {
            cancellationReason = SaveCancellationReason.None;
            string path = outputDocument.OutputFilePath;
            RaiseProgress(PDFProgressEventArgs.ActionType.LoadPDF, path, null, 0, 0);
            string password = null;
            try
            {
                pdfDocument = PdfReader.Open(path, PdfDocumentOpenMode.Modify, (PdfReaderOptions)null);
                return true;
            }
            catch (PdfReaderException)
            {
                // A protected file: the master password of the preferences, else the one the user gives.
                if (pdfPreferences != null && !string.IsNullOrEmpty(pdfPreferences.MasterPassword) && TryOpen(path, pdfPreferences.MasterPassword))
                    return true;
                password = RaiseProgress(PDFProgressEventArgs.ActionType.GetPassword, path, null, 0, 0).Password;
            }
            catch (Exception ex)
            {
                RaiseProgress(PDFProgressEventArgs.ActionType.AppendError, path, ex, 0, 0);
                cancellationReason = SaveCancellationReason.AppendError;
                return false;
            }
            if (password == null)
            {
                cancellationReason = SaveCancellationReason.UserCancelled;
                return false;
            }
            if (TryOpen(path, password))
                return true;
            RaiseProgress(PDFProgressEventArgs.ActionType.ProtectionError, path, new UnauthorizedAccessException(path), 0, 0);
            cancellationReason = SaveCancellationReason.ProtectionError;
            return false;
        }

        private bool TryOpen(string path, string password)
        {
            try
            {
                pdfDocument = PdfReader.Open(path, password, PdfDocumentOpenMode.Modify, (PdfReaderOptions)null);
                return true;
            }
            catch (PdfReaderException)
            {
                return false;
            }
        }

        /// <summary>
        /// Puts the included pages into the PDF at the place the document's append choice asks, and writes the file.
        /// </summary>
        public override bool BuildTheDocument(ScanToPDFDocument outputDocument, PDFPreferences pdfPreferences, out SaveCancellationReason saveCancellationReason)
        {
            saveCancellationReason = SaveCancellationReason.None;
            ActivePDFPreferences = pdfPreferences ?? new PDFPreferences();
            CapturePreferences capture = scanToPDFInstance.CoreSettings.CapturePreferences;
            string path = outputDocument.OutputFilePath;
            bool appending = pdfDocument != null && outputDocument.AppendChoice != AppendChoice.OverWrite;
            if (!appending)
            {
                if (pdfDocument != null)
                    pdfDocument.Close();
                pdfDocument = new PdfDocument();
            }
            int index = pdfDocument.PageCount;
            if (appending && outputDocument.AppendChoice == AppendChoice.InsertAtStart)
                index = 0;
            else if (appending && outputDocument.AppendChoice == AppendChoice.InsertAfterPage)
                index = Math.Max(0, Math.Min(outputDocument.InsertionPageNumber, pdfDocument.PageCount));

            foreach (ScanToPDFPage page in outputDocument)
                page.PDFPage = null;
            scanToPDFInstance.TriggerSpecificPlugInEvent("plugInPDFPageBookmarking", new BookmarkingEventArgs(scanToPDFInstance, outputDocument, this, null, 0), EventTriggerId.StartDocument);
            ScanToPDFPage[] pages = outputDocument.Where(p => p != null && p.IncludeInOutputDocument).ToArray();
            RaiseProgress(PDFProgressEventArgs.ActionType.Start, path, null, 0, pages.Length);
            for (int i = 0; i < pages.Length; i++)
            {
                AddPage(pages[i], index++, capture.JpegQuality, capture.MaxImageResolution);
                scanToPDFInstance.TriggerSpecificPlugInEvent("plugInPDFPageStamping", new PDFStampingEventArgs(scanToPDFInstance, outputDocument, this, pages[i], index), EventTriggerId.OnPage);
                scanToPDFInstance.TriggerSpecificPlugInEvent("plugInPDFPageBookmarking", new BookmarkingEventArgs(scanToPDFInstance, outputDocument, this, pages[i], index), EventTriggerId.PageDone);
                RaiseProgress(PDFProgressEventArgs.ActionType.Advance, path, null, i + 1, pages.Length);
            }
            scanToPDFInstance.TriggerSpecificPlugInEvent("plugInPDFPageBookmarking", new BookmarkingEventArgs(scanToPDFInstance, outputDocument, this, null, 0), EventTriggerId.EndDocument);
            ApplyPreferences(outputDocument, appending);
            PDFDigitalSignatureEventArgs signature = new PDFDigitalSignatureEventArgs(scanToPDFInstance, outputDocument, outputPDFDoc);
            scanToPDFInstance.TriggerSpecificPlugInEvent("plugInPDFDigitalSignature", signature, EventTriggerId.EndDocument);
            if (signature.Cancel)
            {
                saveCancellationReason = SaveCancellationReason.PlugInCancelled;
                return false;
            }

            string temporary = path + ".tmp";
            try
            {
                pdfDocument.Save(temporary);
                pdfDocument.Close();
                pdfDocument = null;
                if (File.Exists(path))
                    File.Delete(path);
                File.Move(temporary, path);
            }
            catch (Exception ex)
            {
                try { if (File.Exists(temporary)) File.Delete(temporary); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                RaiseProgress(PDFProgressEventArgs.ActionType.WriteError, path, ex, 0, 0);
                saveCancellationReason = SaveCancellationReason.WriteError;
                return false;
            }
            finally
            {
                RaiseProgress(PDFProgressEventArgs.ActionType.Finish, path, null, 0, 0);
            }
            return true;
        }

        public override void Dispose()
        {
            if (pdfDocument != null)
                pdfDocument.Close();
            pdfDocument = null;
        }

        /// <summary>
        /// One page of the page image's size, the image at the quality and resolution set, then the text layer.
        /// </summary>
        private void AddPage(ScanToPDFPage page, int index, int jpegQuality, int maxResolution)
        {
            GetPageMetricsAndContentEventArgs content = new GetPageMetricsAndContentEventArgs(scanToPDFInstance, page);
            scanToPDFInstance.TriggerSpecificPlugInEvent("plugInGetPageMetricsAndContent", content, EventTriggerId.PerformOCR);
            O2S.Components.PDF4NET.PDFImportedPage imported = content.Value as O2S.Components.PDF4NET.PDFImportedPage;
            if (imported != null)
            {
                // The page's original content in place of its image; the recognised text over it when allowed.
                PdfPage importedPage = pdfDocument.Pages.Insert(index, imported.ImportedPage);
                page.PDFPage = outputPDFDoc.Pages[index];
                if (page.HasTokens && page.EmbedTokens && content.AllowOCRContent)
                    using (XGraphics gfx = XGraphics.FromPdfPage(importedPage, XGraphicsPdfPageOptions.Append))
                        DrawTextLayer(gfx, page);
                return;
            }
            PdfPage pdfPage = pdfDocument.Pages.Insert(index, new PdfPage());
            page.PDFPage = outputPDFDoc.Pages[index];
            using (Bitmap original = page.ReadBitmapFromFile())
            {
                float xRes = original.HorizontalResolution > 1 ? original.HorizontalResolution : 96f;
                float yRes = original.VerticalResolution > 1 ? original.VerticalResolution : 96f;
                double width = original.Width * 72.0 / xRes, height = original.Height * 72.0 / yRes;
                pdfPage.Width = XUnit.FromPoint(width);
                pdfPage.Height = XUnit.FromPoint(height);
                bool monochrome = original.PixelFormat == PixelFormat.Format1bppIndexed;
                Bitmap bitmap = LimitResolution(original, xRes, yRes, maxResolution, monochrome);
                if (StampProduct)
                    bitmap = Stamp(bitmap, original, monochrome);
                try
                {
                    using (MemoryStream stream = Encode(bitmap, monochrome, jpegQuality))
                    using (XImage image = XImage.FromStream(stream))
                    using (XGraphics gfx = XGraphics.FromPdfPage(pdfPage))
                    {
                        gfx.DrawImage(image, 0, 0, width, height);
                        if (page.HasTokens && page.EmbedTokens)
                            DrawTextLayer(gfx, page);
                    }
                }
                finally
                {
                    if (bitmap != original)
                        bitmap.Dispose();
                }
            }
            if (buildEventArgs != null && buildEventArgs.UseColorTransparency)
                SetColorKeyMask(pdfPage, buildEventArgs.TransparencyColorStart, buildEventArgs.TransparencyColorEnd);
        }

        /// <summary>
        /// The image brought down to the maximum resolution (0: no maximum); a 1-bit image stays 1-bit.
        /// </summary>
        private static Bitmap LimitResolution(Bitmap bitmap, float xRes, float yRes, int maxResolution, bool monochrome)
        {
            if (maxResolution <= 0 || (xRes <= maxResolution && yRes <= maxResolution))
                return bitmap;
            float newXRes = Math.Min(xRes, maxResolution), newYRes = Math.Min(yRes, maxResolution);
            int width = Math.Max(1, (int)Math.Round(bitmap.Width * newXRes / xRes));
            int height = Math.Max(1, (int)Math.Round(bitmap.Height * newYRes / yRes));
            Bitmap scaled = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(scaled))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(bitmap, new Rectangle(0, 0, width, height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
            }
            scaled.SetResolution(newXRes, newYRes);
            if (!monochrome)
                return scaled;
            using (scaled)
                return ToMonochrome(scaled);
        }

        /// <summary>
        /// A colour copy of the page image with the product stamp drawn on it (1-bit images can't be drawn on, so a
        /// 1-bit image is made 1-bit again afterwards); the image given is disposed unless it is the original.
        /// </summary>
        private Bitmap Stamp(Bitmap bitmap, Bitmap original, bool monochrome)
        {
            Bitmap stamped = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb);
            stamped.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
            using (Graphics g = Graphics.FromImage(stamped))
                g.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
            if (bitmap != original)
                bitmap.Dispose();
            WatermarkBitmap(stamped);
            if (!monochrome)
                return stamped;
            using (stamped)
                return ToMonochrome(stamped);
        }

        private static Bitmap ToMonochrome(Bitmap bitmap)
        {
            Bitmap mono = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format1bppIndexed);
            mono.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
            Rectangle all = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData source = bitmap.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData target = mono.LockBits(all, ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            try
            {
                byte[] row = new byte[Math.Abs(source.Stride)];
                byte[] bits = new byte[Math.Abs(target.Stride)];
                for (int y = 0; y < bitmap.Height; y++)
                {
                    Marshal.Copy(source.Scan0 + y * source.Stride, row, 0, row.Length);
                    Array.Clear(bits, 0, bits.Length);
                    for (int x = 0; x < bitmap.Width; x++)
                        if (row[3 * x] + row[3 * x + 1] + row[3 * x + 2] >= 3 * 128)
                            bits[x >> 3] |= (byte)(0x80 >> (x & 7));
                    Marshal.Copy(bits, 0, target.Scan0 + y * target.Stride, bits.Length);
                }
            }
            finally
            {
                bitmap.UnlockBits(source);
                mono.UnlockBits(target);
            }
            return mono;
        }

        /// <summary>
        /// JPEG at the quality set; lossless (quality -1) and 1-bit images as BMP, which PDFsharp keeps without loss.
        /// </summary>
        private static MemoryStream Encode(Bitmap bitmap, bool monochrome, int jpegQuality)
        {
            MemoryStream stream = new MemoryStream();
            if (monochrome || jpegQuality < 0)
                bitmap.Save(stream, ImageFormat.Bmp);
            else
            {
                ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                using (EncoderParameters parameters = new EncoderParameters(1))
                {
                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Math.Max(0, Math.Min(100, jpegQuality)));
                    bitmap.Save(stream, jpeg, parameters);
                }
            }
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Each word drawn where it was read (inches from the top left), stretched to its width, in a colour that can't be seen.
        /// </summary>
        private static void DrawTextLayer(XGraphics gfx, ScanToPDFPage page)
        {
            XBrush invisible = new XSolidBrush(XColor.FromArgb(0, 0, 0, 0));
            lock (page.OCRTokenList)
            {
                foreach (IOCRToken token in page.OCRTokenList)
                {
                    if (token == null || string.IsNullOrWhiteSpace(token.Text))
                        continue;
                    RectangleF box = token.Coordinates;
                    double x = box.X * 72.0, y = box.Y * 72.0, width = box.Width * 72.0, height = box.Height * 72.0;
                    if (width <= 0 || height <= 0)
                        continue;
                    XFont font = new XFont(TextLayerFont, Math.Max(1.0, height * 0.9));
                    double measured = gfx.MeasureString(token.Text, font).Width;
                    XGraphicsState state = gfx.Save();
                    gfx.TranslateTransform(x, y + height * 0.8);
                    if (measured > 0)
                        gfx.ScaleTransform(width / measured, 1.0);
                    gfx.DrawString(token.Text, font, invisible, 0, 0, XStringFormats.BaseLineLeft);
                    gfx.Restore(state);
                }
            }
        }

        /// <summary>
        /// Masks the colour range of the page's images (a colour key mask), so that those colours are transparent.
        /// </summary>
        private static void SetColorKeyMask(PdfPage pdfPage, Color start, Color end)
        {
            PdfDictionary xObjects = pdfPage.Resources.Elements.GetDictionary("/XObject");
            if (xObjects == null)
                return;
            foreach (string key in xObjects.Elements.Keys)
            {
                PdfDictionary image = xObjects.Elements.GetDictionary(key);
                if (image == null || image.Elements.GetName("/Subtype") != "/Image" || image.Elements.GetInteger("/BitsPerComponent") != 8)
                    continue;
                PdfArray range = new PdfArray(pdfPage.Owner);
                foreach (int value in new[] { Math.Min(start.R, end.R), Math.Max(start.R, end.R), Math.Min(start.G, end.G), Math.Max(start.G, end.G), Math.Min(start.B, end.B), Math.Max(start.B, end.B) })
                    range.Elements.Add(new PdfInteger(value));
                image.Elements["/Mask"] = range;
            }
        }

        /// <summary>
        /// A field of the PDF page with its expressions expanded for the document; the text as written when it doesn't parse.
        /// </summary>
        private string Expand(string text, ScanToPDFDocument outputDocument)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            Vallator.Parsers.ExpressionParser parser = scanToPDFInstance.GetExpressionParser(text);
            parser.ContextualDocument = outputDocument;
            string result;
            return parser.TryParseExpression(out result) && result != null ? result : text;
        }

        /// <summary>
        /// Document information, security, viewer preferences, version and PDF/A of the preferences.
        /// </summary>
        private void ApplyPreferences(ScanToPDFDocument outputDocument, bool appending)
        {
            PDFPreferences prefs = ActivePDFPreferences;
            pdfDocument.Info.Author = Expand(prefs.author, outputDocument);
            pdfDocument.Info.Title = Expand(prefs.title, outputDocument);
            pdfDocument.Info.Subject = Expand(prefs.subject, outputDocument);
            pdfDocument.Info.Keywords = Expand(prefs.keywords, outputDocument);
            pdfDocument.Info.Creator = scanToPDFInstance.VallatorProductName;
            if (outputDocument.HasMetaData)
                foreach (string name in outputDocument.MetaData.VariableNameList)
                {
                    object value = outputDocument.MetaData.Read(name);
                    if (value != null)
                        pdfDocument.Info.Elements["/" + name] = new PdfString(Convert.ToString(value));
                }

            if (prefs.UseSecurity)
            {
                pdfDocument.SecuritySettings.UserPassword = prefs.UserPassword ?? string.Empty;
                pdfDocument.SecuritySettings.OwnerPassword = prefs.MasterPassword ?? string.Empty;
                pdfDocument.SecuritySettings.PermitPrint = prefs.AllowPrint;
                pdfDocument.SecuritySettings.PermitFullQualityPrint = prefs.AllowFullQualityPrint;
                pdfDocument.SecuritySettings.PermitAssembleDocument = prefs.AllowAssembleDocument;
                pdfDocument.SecuritySettings.PermitModifyDocument = prefs.AllowModifyDocument;
                pdfDocument.SecuritySettings.PermitExtractContent = prefs.AllowExtractContent || prefs.AllowAccessibilityExtractContent;
                pdfDocument.SecuritySettings.PermitAnnotations = prefs.AllowInteractiveEdit;
                pdfDocument.SecuritySettings.PermitFormsFill = prefs.AllowInteractiveEdit;
            }

            // A file opened for appending keeps its own viewer preferences, layout, page mode and version.
            if (appending)
                return;
            PdfViewerPreferences viewer = pdfDocument.ViewerPreferences;
            if (viewer != null)
            {
                viewer.FitWindow = prefs.fitWindow;
                viewer.CenterWindow = prefs.centerWindow;
                viewer.HideMenubar = prefs.hideMenubar;
                viewer.HideToolbar = prefs.hideToolbar;
                viewer.HideWindowUI = prefs.hideWindowUI;
            }
            switch (prefs.pageLayout)
            {
                case PDFPageLayout.OneColumn: pdfDocument.PageLayout = PdfPageLayout.OneColumn; break;
                case PDFPageLayout.TwoColumnLeft: pdfDocument.PageLayout = PdfPageLayout.TwoColumnLeft; break;
                case PDFPageLayout.TwoColumnRight: pdfDocument.PageLayout = PdfPageLayout.TwoColumnRight; break;
                case PDFPageLayout.TwoPageLeft: pdfDocument.PageLayout = PdfPageLayout.TwoPageLeft; break;
                case PDFPageLayout.TwoPageRight: pdfDocument.PageLayout = PdfPageLayout.TwoPageRight; break;
                default: pdfDocument.PageLayout = PdfPageLayout.SinglePage; break;
            }
            switch (prefs.displayMode)
            {
                case PDFDisplayMode.DisplayAttachments: pdfDocument.PageMode = PdfPageMode.UseAttachments; break;
                case PDFDisplayMode.DisplayFullScreen: pdfDocument.PageMode = PdfPageMode.FullScreen; break;
                case PDFDisplayMode.DisplayOC: pdfDocument.PageMode = PdfPageMode.UseOC; break;
                case PDFDisplayMode.DisplayOutlines: pdfDocument.PageMode = PdfPageMode.UseOutlines; break;
                case PDFDisplayMode.DisplayThumbs: pdfDocument.PageMode = PdfPageMode.UseThumbs; break;
                default: pdfDocument.PageMode = PdfPageMode.UseNone; break;
            }
            // Encryption with 128 bits needs 1.4; PDFsharp writes at least what its features need.
            int version = 10 + (int)prefs.pdfVersion;
            pdfDocument.Version = prefs.UseSecurity ? Math.Max(14, version) : version;
            // PDFsharp writes one kind of PDF/A (the XMP identification and output intent), whichever level is asked.
            if (prefs.PDFDocumentSaveFormat != PDFDocumentSaveFormat.PDFRegular && !prefs.UseSecurity)
                pdfDocument.SetPdfA();
        }
    }
}
