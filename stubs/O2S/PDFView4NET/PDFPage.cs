// Stand-in for O2S.Components.PDFView4NET.PDFPage of the commercial O2S PDFView4NET library: a page of the viewed
// document, its size in points and the annotations placed on it.
using System.Collections.ObjectModel;
using O2S.Components.PDFView4NET.Annotations;

namespace O2S.Components.PDFView4NET
{
    public class PDFPage
    {
        internal PDFPage(int index, double width, double height)
        {
            Index = index;
            Width = width;
            Height = height;
            Annotations = new ObservableCollection<PDFAnnotation>();
        }

        internal int Index { get; private set; }

        public double Width { get; private set; }

        public double Height { get; private set; }

        public ObservableCollection<PDFAnnotation> Annotations { get; private set; }
    }
}
