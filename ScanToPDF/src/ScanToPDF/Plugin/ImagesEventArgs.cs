using System.Collections.Generic;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A captured page before it joins the batch; a plug-in may replace it by other pages (OutputPages) and drop it.
    /// </summary>
    public class ImagesEventArgs : ImageEventArgs
    {
        public ImagesEventArgs(IScanToPDF scanToPDFInstance, ScanToPDFPage page)
            : base(scanToPDFInstance, page)
        {
        }

        public List<ScanToPDFPage> OutputPages { get; set; }

        public bool PageDisposed { get; private set; }

        /// <summary>
        /// Drops the page: it doesn't join the batch.
        /// </summary>
        public void DisposeOfPage()
        {
            PageDisposed = true;
        }
    }
}
