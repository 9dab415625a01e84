// Stand-in for O2S.Components.PDFView4NET.AnnotationClickEventArgs of the commercial O2S PDFView4NET library: the annotation
// of a page view's AnnotationClick event.
using System;
using O2S.Components.PDFView4NET.Annotations;

namespace O2S.Components.PDFView4NET
{
    public class AnnotationClickEventArgs : EventArgs
    {
        public AnnotationClickEventArgs(PDFAnnotation annotation)
        {
            Annotation = annotation;
        }

        public PDFAnnotation Annotation { get; private set; }
    }
}
