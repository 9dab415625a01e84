// Stand-in for O2S.Components.PDFRender4NET.Printing.PageScaling of the commercial O2S PDFRender4NET library.
namespace O2S.Components.PDFRender4NET.Printing
{
    /// <summary>
    /// How a page is fitted on the paper: at its own size, or scaled to the printable area within the margins.
    /// </summary>
    public enum PageScaling
    {
        None,
        FitToPrinterMargins
    }
}
