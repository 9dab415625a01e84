// Stand-in for O2S.Components.PDF4NET.PDFBookmarkCollection of the commercial O2S PDF4NET library: the bookmarks at
// one level of the outline tree, kept in step with PDFsharp's outlines of the document or of the parent bookmark.
using System.Collections;
using System.Collections.Generic;
using PdfSharp.Pdf;

namespace O2S.Components.PDF4NET
{
    /// <summary>
    /// The bookmarks of a document (no owner) or of a bookmark, in order.
    /// </summary>
    public class PDFBookmarkCollection : IEnumerable<PDFBookmark>
    {
        private readonly PDFDocument document;
        private readonly PDFBookmark owner;
        private readonly List<PDFBookmark> items = new List<PDFBookmark>();

        internal PDFBookmarkCollection(PDFDocument document, PDFBookmark owner)
        {
            this.document = document;
            this.owner = owner;
            // a document's outlines are read only when it has them: asking PDFsharp for them adds an outline root
            PdfOutlineCollection outlines = owner != null || document.Document.Internals.Catalog.Elements.ContainsKey("/Outlines") ? Outlines : null;
            if (outlines == null)
                return;
            foreach (PdfOutline outline in outlines)
            {
                PDFBookmark bookmark = new PDFBookmark(outline, document) { Parent = owner, Attached = true };
                items.Add(bookmark);
            }
        }

        /// <summary>PDFsharp's outlines at this level; null while the owner isn't in the document's tree.</summary>
        private PdfOutlineCollection Outlines
        {
            get
            {
                if (owner == null)
                    return document.Document.Outlines;
                return owner.Attached || owner.Outline.HasChildren ? owner.Outline.Outlines : null;
            }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public PDFBookmark this[int index]
        {
            get { return items[index]; }
        }

        public void Add(PDFBookmark bookmark)
        {
            Insert(items.Count, bookmark);
        }

        public void Insert(int index, PDFBookmark bookmark)
        {
            items.Insert(index, bookmark);
            bookmark.Parent = owner;
            PdfOutlineCollection outlines = Outlines;
            if (outlines != null)
            {
                InsertOutline(outlines, index, bookmark.Outline);
                Attach(bookmark);
            }
        }

        public void Clear()
        {
            items.Clear();
            PdfOutlineCollection outlines = Outlines;
            if (outlines != null)
                outlines.Clear();
        }

        /// <summary>
        /// Marks the bookmark as in the tree, and writes the outlines of the bookmarks added to it before it was.
        /// </summary>
        private static void Attach(PDFBookmark bookmark)
        {
            bookmark.Attached = true;
            PdfOutlineCollection children = bookmark.Outline.Outlines;
            for (int i = 0; i < bookmark.Bookmarks.Count; i++)
            {
                PDFBookmark child = bookmark.Bookmarks[i];
                if (!child.Attached)
                {
                    InsertOutline(children, i, child.Outline);
                    Attach(child);
                }
            }
        }

        /// <summary>PDFsharp inserts only before an outline it has: at the end, it adds.</summary>
        private static void InsertOutline(PdfOutlineCollection outlines, int index, PdfOutline outline)
        {
            if (index >= outlines.Count)
                outlines.Add(outline);
            else
                outlines.Insert(index, outline);
        }

        public IEnumerator<PDFBookmark> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
