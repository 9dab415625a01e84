using System;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// What the thumbnail list draws besides the pages: with ShowMainState it leaves a margin on the left of each
    /// thumbnail, where a plug-in draws the documents of the batch; None draws the pages alone.
    /// </summary>
    [Flags]
    public enum ScanToPDFPaintDataFlags
    {
        None = 0,
        ShowMainState = 1,
        CurrentPageChanged = 2,
    }
}
