// Stand-in for O2S.Components.PDFView4NET.AfterAnnotationResizeEventArgs of the commercial O2S PDFView4NET library: the annotation
// of a page view's AfterAnnotationResize event.
using System;
using O2S.Components.PDFView4NET.Annotations;

namespace O2S.Components.PDFView4NET
{
    public class AfterAnnotationResizeEventArgs : EventArgs
    {
        public AfterAnnotationResizeEventArgs(PDFAnnotation annotation)
        {
            Annotation = annotation;
        }

        public PDFAnnotation Annotation { get; private set; }
    }
}
