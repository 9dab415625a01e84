// Stand-in for O2S.Components.PDFView4NET.AfterAnnotationAddEventArgs of the commercial O2S PDFView4NET library: the annotation
// of a page view's AfterAnnotationAdd event.
using System;
using O2S.Components.PDFView4NET.Annotations;

namespace O2S.Components.PDFView4NET
{
    public class AfterAnnotationAddEventArgs : EventArgs
    {
        public AfterAnnotationAddEventArgs(PDFAnnotation annotation)
        {
            Annotation = annotation;
        }

        public PDFAnnotation Annotation { get; private set; }
    }
}
