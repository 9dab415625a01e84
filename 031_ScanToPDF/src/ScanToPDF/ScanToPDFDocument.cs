using System;
using System.Collections.Generic;
using System.IO;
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
        }

        public IScanToPDF ScanToPDFInstance { get; private set; }

        public string OutputFilePath { get; set; }

        public bool OutputFilePathIsTemporary { get; set; }

        public string OutputFolder
        {
            get { return string.IsNullOrEmpty(OutputFilePath) ? null : Path.GetDirectoryName(OutputFilePath); }
        }

        public bool OutputFormatSupportsAppend { get; set; } = true;

        public AppendChoice AppendChoice { get; set; }

        public int InsertionPageNumber { get; set; }

        public int IncludedPageCount
        {
            get { return FindAll(p => p.IncludeInOutputDocument).Count; }
        }

        public int GetBarcodeCount()
        {
            int count = 0;
            foreach (ScanToPDFPage page in this)
                count += page.BarcodeList.Count;
            return count;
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
    }
}
