using System;
using System.Collections.Generic;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// A view of the batch's pages (the main window's thumbnail list, the document view).
    /// </summary>
    public interface IScanToPDFBatchView
    {
        void SetCurrentThumbnail(int index);
        void SetCurrentThumbnail(ScanToPDFPage page);
        ScanToPDFPage GetCurrentPage();
        ScanToPDFPage GetHitPage();
        bool AddNewThumbnail(int position, ScanToPDFPage scanToPDFPage);
        void RemoveThumbnailsCorrespondingToPage(ScanToPDFPage pageToRemove);
        void RemoveThumbnailsCorrespondingToPages(IEnumerable<ScanToPDFPage> pagesToRemove);
        bool RefreshThumbnail(int index);
        bool RefreshThumbnail(ScanToPDFPage page);
        void RefreshThumbnailList(ScanToPDFPaintDataFlags paintDataFlags);
        List<ScanToPDFPage> EmptyThumbnailList(DocumentJobEventArgs evArgs);
    }
}
