using System.Collections.Generic;

namespace ScanToPDF
{
    /// <summary>
    /// The documents of a save batch, as they were saved.
    /// </summary>
    public class ScanToPDFDocumentCollection : List<ScanToPDFDocument>
    {
        /// <summary>The number of documents that hold pages for the output.</summary>
        public int NonEmptyCount
        {
            get { return FindAll(d => d != null && d.IncludedPageCount > 0).Count; }
        }
    }
}
