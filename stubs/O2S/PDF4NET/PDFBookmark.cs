// Stand-in for O2S.Components.PDF4NET.PDFBookmark of the commercial O2S PDF4NET library: one bookmark of the
// outline tree, written through to the PDFsharp outline that holds it.
using O2S.Components.PDF4NET.Actions;
using O2S.Components.PDF4NET.Graphics;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace O2S.Components.PDF4NET
{
    /// <summary>
    /// A bookmark: its title, colour, style, expanded state, the page it goes to, and its own bookmarks.
    /// </summary>
    public class PDFBookmark
    {
        private PDFRgbColor color;
        private PDFGoToAction action;

        public PDFBookmark()
            : this(new PdfOutline(), null)
        {
        }

        /// <summary>
        /// A bookmark over an outline of the document (one it had when opened, with its children).
        /// </summary>
        internal PDFBookmark(PdfOutline outline, PDFDocument document)
        {
            Outline = outline;
            Bookmarks = new PDFBookmarkCollection(document, this);
            if (document != null && outline.DestinationPage != null)
                action = new PDFGoToAction { Destination = new PDFPageDestination { Page = new PDFPage(document, outline.DestinationPage) } };
        }

        internal PdfOutline Outline { get; private set; }

        /// <summary>True once the bookmark is in the document's tree (its outline is then written to the file).</summary>
        internal bool Attached { get; set; }

        public string Title
        {
            get { return Outline.Title; }
            set { Outline.Title = value ?? string.Empty; }
        }

        public PDFRgbColor Color
        {
            get { return color; }
            set
            {
                color = value;
                if (value != null)
                    Outline.TextColor = XColor.FromArgb(value.Color.A, value.Color.R, value.Color.G, value.Color.B);
            }
        }

        public PDFBookmarkDisplayStyle DisplayStyle
        {
            get { return (PDFBookmarkDisplayStyle)(int)Outline.Style; }
            set { Outline.Style = (PdfOutlineStyle)(int)value; }
        }

        public bool Expanded
        {
            get { return Outline.Opened; }
            set { Outline.Opened = value; }
        }

        /// <summary>The action of the bookmark: going to a page.</summary>
        public PDFGoToAction Action
        {
            get { return action; }
            set
            {
                action = value;
                Outline.DestinationPage = value != null && value.Destination != null && value.Destination.Page != null ? value.Destination.Page.Page : null;
            }
        }

        /// <summary>The bookmark this one is under; null at the top of the tree.</summary>
        public PDFBookmark Parent { get; internal set; }

        public PDFBookmarkCollection Bookmarks { get; private set; }
    }
}
