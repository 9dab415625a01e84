// Stand-in for O2S.Components.PDF4NET.Actions.PDFGoToAction of the commercial O2S PDF4NET library: a bookmark's
// action of going to a place in the document (written as the PDFsharp outline's destination page).
namespace O2S.Components.PDF4NET.Actions
{
    public class PDFGoToAction
    {
        public PDFPageDestination Destination { get; set; }
    }
}
