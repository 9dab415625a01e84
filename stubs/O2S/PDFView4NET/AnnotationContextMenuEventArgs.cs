// Stand-in for O2S.Components.PDFView4NET.AnnotationContextMenuEventArgs of the commercial O2S PDFView4NET library:
// a right click on an annotation of a page view, where the mouse is in the view.
using System;
using System.Drawing;
using O2S.Components.PDFView4NET.Annotations;

namespace O2S.Components.PDFView4NET
{
    public class AnnotationContextMenuEventArgs : EventArgs
    {
        public AnnotationContextMenuEventArgs(PDFAnnotation annotation, Point mousePosition)
        {
            Annotation = annotation;
            MousePosition = mousePosition;
        }

        public PDFAnnotation Annotation { get; private set; }

        public Point MousePosition { get; private set; }
    }
}
