// Stand-in for O2S.Components.PDF4NET.PageObjects.PDFPageObject of the commercial O2S PDF4NET library: an object
// drawn by a page's content.
namespace O2S.Components.PDF4NET.PageObjects
{
    public abstract class PDFPageObject
    {
    }
}
