// Stand-in for O2S.Components.PDFRender4NET.PageRenderingErrorEventArgs of the commercial O2S PDFRender4NET library:
// the page (from 0) that could not be rendered, why, and the renderer's message.
using System;

namespace O2S.Components.PDFRender4NET
{
    public class PageRenderingErrorEventArgs : EventArgs
    {
        public PageRenderingErrorEventArgs(int pageNumber, PDFPageRenderingError pageRenderingError, string errorMessage)
        {
            PageNumber = pageNumber;
            PageRenderingError = pageRenderingError;
            ErrorMessage = errorMessage;
        }

        public int PageNumber { get; private set; }

        public PDFPageRenderingError PageRenderingError { get; private set; }

        public string ErrorMessage { get; private set; }
    }
}
