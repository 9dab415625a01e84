// Stand-in for the page destination of the commercial O2S PDF4NET library: the page a go-to action leads to.
namespace O2S.Components.PDF4NET.Actions
{
    public class PDFPageDestination
    {
        public PDFPage Page { get; set; }
    }
}
