// Stand-in for O2S.Components.PDFRender4NET.Exceptions.PageRenderingException of the commercial O2S PDFRender4NET
// library: thrown when a page could not be rendered.
using System;

namespace O2S.Components.PDFRender4NET.Exceptions
{
    public class PageRenderingException : Exception
    {
        public PageRenderingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
