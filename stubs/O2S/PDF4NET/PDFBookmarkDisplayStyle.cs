// Stand-in for O2S.Components.PDF4NET.PDFBookmarkDisplayStyle of the commercial O2S PDF4NET library: how a
// bookmark's title is shown, as PDFsharp's outline styles.
namespace O2S.Components.PDF4NET
{
    public enum PDFBookmarkDisplayStyle
    {
        Regular = 0,
        Italic = 1,
        Bold = 2,
        /// <summary>Regular under another name.</summary>
        Normal = Regular,
    }
}
