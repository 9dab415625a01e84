using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ScanToPDF.Plugin;

namespace ScanToPDF
{
    /// <summary>
    /// Pages that make one document: the batch of captured pages, or an output document split from it.
    /// </summary>
    public class ScanToPDFDocument : List<ScanToPDFPage>
    {
        public ScanToPDFDocument(IScanToPDF scanToPDFInstance)
        {
            ScanToPDFInstance = scanToPDFInstance;
            MetaData = new ScanToPDFVariableCollection();
            OutputFormat = OutputFormat.Pdf;
            AllowedOutputFormats = OutputFormat.Pdf;
        }

        /// <summary>
        /// An empty document with the other's core, output settings and a copy of its metadata; the pages are not copied.
        /// </summary>
        public ScanToPDFDocument(ScanToPDFDocument other)
            : this(other.ScanToPDFInstance)
        {
            OutputFilePath = other.OutputFilePath;
            OutputFilePathIsTemporary = other.OutputFilePathIsTemporary;
            OutputFormatSupportsAppend = other.OutputFormatSupportsAppend;
            OutputFormat = other.OutputFormat;
            AllowedOutputFormats = other.AllowedOutputFormats;
            AppendChoice = other.AppendChoice;
            InsertionPageNumber = other.InsertionPageNumber;
            MetaData.AddRange(other.MetaData);
        }

        /// <summary>
        /// A copy with the same settings and the same pages (the page objects are shared).
        /// </summary>
        public ScanToPDFDocument Clone()
        {
            ScanToPDFDocument clone = new ScanToPDFDocument(this);
            clone.AddRange(this);
            return clone;
        }

        /// <summary>
        /// Puts the pages of the other document in place of this one's.
        /// </summary>
        public void ReplacePages(ScanToPDFDocument pages)
        {
            List<ScanToPDFPage> newPages = new List<ScanToPDFPage>(pages);
            Clear();
            AddRange(newPages);
        }

        public IScanToPDF ScanToPDFInstance { get; private set; }

        /// <summary>
        /// The document's information fields (author, title, subject, keywords...) and other values to keep with the output file.
        /// </summary>
        public ScanToPDFVariableCollection MetaData { get; private set; }

        public bool HasMetaData
        {
            get { return MetaData.Count > 0; }
        }

        #region Output file

        private string outputFilePath;

        /// <summary>
        /// The output file; a path with the extension of an output format (.pdf, .tif, .tiff, .jpg, .jpeg, .png, .bmp)
        /// sets the OutputFormat too.
        /// </summary>
        public string OutputFilePath
        {
            get { return outputFilePath; }
            set
            {
                outputFilePath = value;
                OutputFormat format = FormatOfExtension(OutputFileExtension);
                if (format != OutputFormat.NotSet)
                    OutputFormat = format;
            }
        }

        /// <summary>
        /// The output format whose files have the extension (with its dot); NotSet for another.
        /// </summary>
        public static OutputFormat FormatOfExtension(string extension)
        {
            switch ((extension ?? string.Empty).ToLowerInvariant())
            {
                case ".pdf": return OutputFormat.Pdf;
                case ".tif":
                case ".tiff": return OutputFormat.Tiff;
                case ".jpg":
                case ".jpeg": return OutputFormat.Jpeg;
                case ".png": return OutputFormat.Png;
                case ".bmp": return OutputFormat.Bmp;
                default: return OutputFormat.NotSet;
            }
        }

        public bool OutputFilePathIsTemporary { get; set; }

        public string OutputFolder
        {
            get { return string.IsNullOrEmpty(OutputFilePath) ? null : Path.GetDirectoryName(OutputFilePath); }
        }

        /// <summary>
        /// The output file's name with its extension.
        /// </summary>
        public string OutputFileName
        {
            get { return string.IsNullOrEmpty(OutputFilePath) ? null : Path.GetFileName(OutputFilePath); }
        }

        /// <summary>
        /// The output file's extension with its dot, empty without one.
        /// </summary>
        public string OutputFileExtension
        {
            get { return string.IsNullOrEmpty(OutputFilePath) ? string.Empty : Path.GetExtension(OutputFilePath); }
        }

        public OutputFormat OutputFormat { get; set; }

        /// <summary>
        /// The formats the document may be saved in (flags).
        /// </summary>
        public OutputFormat AllowedOutputFormats { get; set; }

        public bool OutputFormatSupportsAppend { get; set; } = true;

        public AppendChoice AppendChoice { get; set; }

        public int InsertionPageNumber { get; set; }

        public bool OutputFilePathHasValidChars
        {
            get { return HasValidChars(OutputFilePath); }
        }

        /// <summary>
        /// True when the path is not empty and has no character that a path or file name may not hold.
        /// </summary>
        public static bool HasValidChars(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            string name = Path.GetFileName(path);
            return !string.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// True when the path names its folder from the root (a drive, a share or /), not from the current folder.
        /// </summary>
        public static bool IsFullPath(string path)
        {
            if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || !Path.IsPathRooted(path))
                return false;
            if (path.StartsWith(@"\\") || path.StartsWith("//"))
                return true;
            if (path.Length >= 3 && path[1] == Path.VolumeSeparatorChar && (path[2] == '\\' || path[2] == '/'))
                return true;
            return Path.DirectorySeparatorChar == '/' && path[0] == '/';
        }

        /// <summary>
        /// Deletes the output file if it exists.
        /// </summary>
        public void DeleteOutputFile()
        {
            if (!string.IsNullOrEmpty(OutputFilePath) && File.Exists(OutputFilePath))
                File.Delete(OutputFilePath);
        }

        /// <summary>
        /// True when the document can't be produced: it has no page to output, or one of its output pages lost its file.
        /// </summary>
        public bool Invalid
        {
            get { return IncludedPageCount == 0 || Exists(p => p.IncludeInOutputDocument && p.Invalid); }
        }

        #endregion

        #region Pages

        public int IncludedPageCount
        {
            get { return FindAll(p => p.IncludeInOutputDocument).Count; }
        }

        /// <summary>
        /// The pages of the document that are left out of the output.
        /// </summary>
        public int SkippedPageCount
        {
            get { return FindAll(p => !p.IncludeInOutputDocument).Count; }
        }

        /// <summary>
        /// The bytes of the files of the output pages: what the output file will roughly weigh.
        /// </summary>
        public long FileSize
        {
            get
            {
                long size = 0;
                foreach (ScanToPDFPage page in this)
                    if (page.IncludeInOutputDocument)
                        size += page.FileSize;
                return size;
            }
        }

        public ScanToPDFPage GetFirstNonExcludedPage()
        {
            return GetNonExcludedPage(1);
        }

        /// <summary>
        /// The n-th (from 1) page that goes into the output, null when there are fewer.
        /// </summary>
        public ScanToPDFPage GetNonExcludedPage(int pageNumber)
        {
            foreach (ScanToPDFPage page in this)
                if (page.IncludeInOutputDocument && --pageNumber == 0)
                    return page;
            return null;
        }

        /// <summary>
        /// The next page after the one given that goes into the output, null when there is none.
        /// </summary>
        public ScanToPDFPage GetNextPage(ScanToPDFPage page)
        {
            for (int i = IndexOf(page) + 1; i > 0 && i < Count; i++)
                if (this[i].IncludeInOutputDocument)
                    return this[i];
            return null;
        }

        /// <summary>
        /// The files the pages were imported from, each once, in page order.
        /// </summary>
        public List<string> GetImportedFilePathList()
        {
            List<string> paths = new List<string>();
            foreach (ScanToPDFPage page in this)
                if (!string.IsNullOrEmpty(page.ImportFilePath) && !paths.Contains(page.ImportFilePath))
                    paths.Add(page.ImportFilePath);
            return paths;
        }

        /// <summary>
        /// Numbers the pages' output documents one lower, after the first document was saved and left the batch.
        /// </summary>
        public void DecrementDocumentNumberId()
        {
            foreach (ScanToPDFPage page in this)
                if (page.DocumentNumberId > 0)
                    page.DocumentNumberId--;
        }

        /// <summary>
        /// Moves the pages at the indexes given so that they stand together before the page now at the target index.
        /// </summary>
        public void MoveItems(int[] indexes, int targetIndex)
        {
            List<int> sorted = new List<int>(indexes);
            sorted.Sort();
            List<ScanToPDFPage> moved = new List<ScanToPDFPage>();
            for (int i = sorted.Count - 1; i >= 0; i--)
            {
                moved.Insert(0, this[sorted[i]]);
                RemoveAt(sorted[i]);
                if (sorted[i] < targetIndex)
                    targetIndex--;
            }
            InsertRange(Math.Max(0, Math.Min(targetIndex, Count)), moved);
        }

        #endregion

        #region Barcodes and text

        /// <summary>
        /// The barcodes of all pages, in page order.
        /// </summary>
        public List<IBarcodeToken> BarcodeList
        {
            get
            {
                List<IBarcodeToken> tokens = new List<IBarcodeToken>();
                foreach (ScanToPDFPage page in this)
                    lock (page.BarcodeList)
                        tokens.AddRange(page.BarcodeList);
                return tokens;
            }
        }

        public bool HasBarcode
        {
            get { return Exists(p => p.HasBarcode); }
        }

        public int GetBarcodeCount()
        {
            return GetBarcodeCount(null);
        }

        public int GetBarcodeCount(Regex regex)
        {
            int count = 0;
            foreach (ScanToPDFPage page in this)
                count += page.GetBarcodeCount(regex);
            return count;
        }

        /// <summary>
        /// The text of the first barcode of the document, null without one.
        /// </summary>
        public string GetFirstAvailableBarcode()
        {
            foreach (ScanToPDFPage page in this)
                if (page.HasBarcode)
                    return page.GetFirstAvailableBarcode();
            return null;
        }

        /// <summary>
        /// Among the barcodes of the document of one of the types given (any type when none is given) whose text is the
        /// literal (any text when none is given), the one at the index (from 0), or the first with an index under 0.
        /// </summary>
        public IBarcodeToken GetFirstAvailableBarcodeToken(BarcodeType symbology, string literal, int index)
        {
            List<IBarcodeToken> matches = BarcodeList.FindAll(t => ScanToPDFPage.BarcodeMatches(t, symbology, literal));
            if (index < 0)
                index = 0;
            return index < matches.Count ? matches[index] : null;
        }

        /// <summary>
        /// The barcode values of all pages joined by the separator (";" when none is given); see ScanToPDFPage.GetBarcodeLiteralList.
        /// </summary>
        public string GetBarcodeLiteralList(string listName, Regex captureRegex, bool symbology, string separator)
        {
            List<string> literals = new List<string>();
            foreach (ScanToPDFPage page in this)
                literals.AddRange(page.GetBarcodeLiterals(listName, captureRegex, symbology));
            return string.Join(separator ?? ";", literals.ToArray());
        }

        /// <summary>
        /// The recognised text of the pages, a line for each page that has some.
        /// </summary>
        public string GetOCRPlainText()
        {
            StringBuilder text = new StringBuilder();
            foreach (ScanToPDFPage page in this)
            {
                string pageText = page.OCRPlainText;
                if (pageText.Length == 0)
                    continue;
                if (text.Length > 0)
                    text.Append(Environment.NewLine);
                text.Append(pageText);
            }
            return text.ToString();
        }

        #endregion
    }
}
