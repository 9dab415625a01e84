// Stand-in for O2S.Components.PDFRender4NET.PDFFile of the commercial O2S PDFRender4NET library: a PDF file whose
// pages are rendered by Ghostscript (the gs program of Debian's ghostscript package), with its page count and page
// sizes read by PDFsharp, and printed through System.Drawing.Printing (CUPS under Mono).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using O2S.Components.PDFRender4NET.Printing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace O2S.Components.PDFRender4NET
{
    /// <summary>
    /// An open PDF file: its pages rendered as images, drawn into a Graphics or printed. Page numbers start at 0.
    /// </summary>
    public class PDFFile : IDisposable
    {
        private const string GhostscriptProgram = "gs";

        private readonly string filePath;
        private readonly string password;
        private readonly List<PDFSize> pageSizes = new List<PDFSize>();
        private string workFolder;

        private PDFFile(string filePath, string password)
        {
            this.filePath = Path.GetFullPath(filePath);
            this.password = password;
            using (PdfDocument document = password == null
                ? PdfReader.Open(this.filePath, PdfDocumentOpenMode.Import)
                : PdfReader.Open(this.filePath, password, PdfDocumentOpenMode.Import))
            {
                foreach (PdfPage page in document.Pages)
                {
                    double width = page.MediaBox.Width, height = page.MediaBox.Height;
                    pageSizes.Add(page.Rotate % 180 == 0 ? new PDFSize(width, height) : new PDFSize(height, width));
                }
            }
        }

        public static PDFFile Open(string path)
        {
            return new PDFFile(path, null);
        }

        /// <summary>
        /// Opens the file the stream reads.
        /// </summary>
        public static PDFFile Open(Stream stream)
        {
            return new PDFFile(((FileStream)stream).Name, null);
        }

        /// <summary>
        /// Raised when a page can't be rendered, before the rendering throws.
        /// </summary>
        public event EventHandler<PageRenderingErrorEventArgs> PageRenderingError;

        /// <summary>
        /// Opens an encrypted file with its user or owner password.
        /// </summary>
        public static PDFFile Open(string path, byte[] password)
        {
            return new PDFFile(path, password == null ? null : Encoding.ASCII.GetString(password));
        }

        public int PageCount
        {
            get { return pageSizes.Count; }
        }

        public PDFSize GetPageSize(int pageNumber)
        {
            return pageSizes[pageNumber];
        }

        /// <summary>
        /// The page in colour (24 bits) at the resolution given.
        /// </summary>
        public Bitmap GetPageImage(int pageNumber, float dpi)
        {
            return RenderToBitmap(pageNumber, dpi, "png16m", "png");
        }

        /// <summary>
        /// The page in black and white (1 bit) at the resolution given.
        /// </summary>
        public Bitmap GetBWPageImage(int pageNumber, float dpi)
        {
            return RenderToBitmap(pageNumber, dpi, "pngmono", "png");
        }

        /// <summary>
        /// Writes all pages in colour as one multi-page TIFF (LZW).
        /// </summary>
        public void GetPageImagesAsMultipageTiff(string path, float dpi)
        {
            RunGhostscript("tiff24nc", dpi, -1, path, "-sCompression=lzw");
        }

        /// <summary>
        /// Writes all pages in black and white as one multi-page TIFF (CCITT group 4).
        /// </summary>
        public void GetBWPageImagesAsMultipageTiff(string path, float dpi)
        {
            RunGhostscript("tiffg4", dpi, -1, path);
        }

        /// <summary>
        /// Draws the page at its own size with its top left corner at x, y (in the units of the Graphics).
        /// </summary>
        public void RenderPage(int pageNumber, Graphics graphics, float x, float y)
        {
            PDFSize size = GetPageSize(pageNumber);
            float unitsPerPoint = UnitsPerPoint(graphics);
            using (Bitmap image = GetPageImage(pageNumber, RenderResolution(graphics)))
                graphics.DrawImage(image, x, y, (float)size.Width * unitsPerPoint, (float)size.Height * unitsPerPoint);
        }

        /// <summary>
        /// Prints every page on the printer of the settings, each fitted within the margins (or at its own size),
        /// turned a quarter when AutoRotate is set and the page and paper orientations differ.
        /// </summary>
        public void Print(PDFPrintSettings settings)
        {
            using (PrintDocument document = new PrintDocument())
            {
                document.PrinterSettings = settings.PrinterSettings;
                document.DocumentName = Path.GetFileName(filePath);
                int pageNumber = 0;
                document.BeginPrint += delegate { pageNumber = 0; };
                document.PrintPage += delegate (object sender, PrintPageEventArgs e)
                {
                    PrintPage(e, pageNumber++, settings);
                    e.HasMorePages = pageNumber < PageCount;
                };
                document.Print();
            }
        }

        public void Dispose()
        {
            if (workFolder != null && Directory.Exists(workFolder))
                try { Directory.Delete(workFolder, true); } catch (IOException) { }
            workFolder = null;
        }

        private void PrintPage(PrintPageEventArgs e, int pageNumber, PDFPrintSettings settings)
        {
            PDFSize size = GetPageSize(pageNumber);
            float width = (float)size.Width * 100f / 72f, height = (float)size.Height * 100f / 72f;   // 1/100 inch
            Rectangle area = e.MarginBounds;
            bool turn = settings.AutoRotate && (width > height) != (area.Width > area.Height);
            float fittedWidth = turn ? height : width, fittedHeight = turn ? width : height;
            float scale = settings.PageScaling == PageScaling.FitToPrinterMargins
                ? Math.Min(area.Width / fittedWidth, area.Height / fittedHeight) : 1f;

            GraphicsState state = e.Graphics.Save();
            e.Graphics.TranslateTransform(area.Left + area.Width / 2f, area.Top + area.Height / 2f);
            if (turn)
                e.Graphics.RotateTransform(90);
            using (Bitmap image = GetPageImage(pageNumber, RenderResolution(e.Graphics)))
                e.Graphics.DrawImage(image, -width * scale / 2, -height * scale / 2, width * scale, height * scale);
            e.Graphics.Restore(state);
        }

        /// <summary>
        /// The resolution of the image drawn into a Graphics: the device's, within 96 to 300 dpi.
        /// </summary>
        private static float RenderResolution(Graphics graphics)
        {
            return Math.Min(Math.Max(graphics.DpiX, 96f), 300f);
        }

        /// <summary>
        /// The units of the Graphics in one point; Display is 1/100 inch, as on a printer page.
        /// </summary>
        private static float UnitsPerPoint(Graphics graphics)
        {
            float units;
            switch (graphics.PageUnit)
            {
                case GraphicsUnit.Point: units = 1f; break;
                case GraphicsUnit.Inch: units = 1f / 72f; break;
                case GraphicsUnit.Document: units = 300f / 72f; break;
                case GraphicsUnit.Millimeter: units = 25.4f / 72f; break;
                case GraphicsUnit.Display: units = 100f / 72f; break;
                default: units = graphics.DpiX / 72f; break;
            }
            return units / graphics.PageScale;
        }

        private Bitmap RenderToBitmap(int pageNumber, float dpi, string device, string extension)
        {
            if (pageNumber < 0 || pageNumber >= PageCount)
                throw new ArgumentOutOfRangeException("pageNumber");
            string imagePath = Path.Combine(WorkFolder, Guid.NewGuid().ToString("N") + "." + extension);
            try
            {
                RunGhostscript(device, dpi, pageNumber, imagePath);
            }
            catch (InvalidOperationException ex)
            {
                PDFPageRenderingError error = ex.Message.IndexOf("font", StringComparison.OrdinalIgnoreCase) >= 0
                    ? PDFPageRenderingError.InvalidFontData : PDFPageRenderingError.RenderingFailed;
                if (PageRenderingError != null)
                    PageRenderingError(this, new PageRenderingErrorEventArgs(pageNumber, error, ex.Message));
                throw new Exceptions.PageRenderingException(ex.Message, ex);
            }
            MemoryStream data = new MemoryStream(File.ReadAllBytes(imagePath));
            File.Delete(imagePath);
            Bitmap bitmap = new Bitmap(data);
            bitmap.SetResolution(dpi, dpi);
            return bitmap;
        }

        private string WorkFolder
        {
            get
            {
                if (workFolder == null)
                {
                    workFolder = Path.Combine(Path.GetTempPath(), "PDFRender4NET", Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(workFolder);
                }
                return workFolder;
            }
        }

        /// <summary>
        /// Renders one page (or all, for -1) with the Ghostscript device given into outputPath.
        /// </summary>
        private void RunGhostscript(string device, float dpi, int pageNumber, string outputPath, params string[] options)
        {
            StringBuilder arguments = new StringBuilder("-q -dNOPAUSE -dBATCH -dSAFER -dTextAlphaBits=4 -dGraphicsAlphaBits=4");
            arguments.Append(" -sDEVICE=").Append(device);
            arguments.Append(" -r").Append(dpi.ToString(CultureInfo.InvariantCulture));
            if (pageNumber >= 0)
                arguments.AppendFormat(" -dFirstPage={0} -dLastPage={0}", pageNumber + 1);
            foreach (string option in options)
                arguments.Append(' ').Append(option);
            if (password != null)
                arguments.Append(" -sPDFPassword=").Append(Quote(password));
            arguments.Append(" -sOutputFile=").Append(Quote(Path.GetFullPath(outputPath)));
            arguments.Append(' ').Append(Quote(filePath));

            ProcessStartInfo start = new ProcessStartInfo(GhostscriptProgram, arguments.ToString())
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            using (Process gs = Process.Start(start))
            {
                System.Threading.Tasks.Task<string> output = gs.StandardOutput.ReadToEndAsync();
                string errors = gs.StandardError.ReadToEnd();
                gs.WaitForExit();
                if (gs.ExitCode != 0 || !File.Exists(outputPath))
                    throw new InvalidOperationException(string.Format("Ghostscript could not render {0}: {1}{2}", filePath, errors, output.Result));
            }
        }

        private static string Quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
