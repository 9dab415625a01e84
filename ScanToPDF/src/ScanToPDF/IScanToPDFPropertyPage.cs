using System;

namespace ScanToPDF
{
    /// <summary>
    /// What the Options dialog asks of a page beyond <see cref="ScanToPDF.Plugin.IPropertyPage"/>.
    /// </summary>
    public interface IScanToPDFPropertyPage
    {
        bool CanBeDisabled { get; }
        bool IsDisabled { get; set; }
        bool CanBeDocumentProfileDependent { get; }
        bool IsDocumentProfileDependent { get; }
        EventHandler RepondToGlobalOptionCheckChange { get; }
        bool ShouldFlush { get; }
        bool IsDisposed { get; }
        void LoadData();
        void FlushData();
    }
}
