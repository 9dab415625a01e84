// Stand-in for O2S.Components.PDF4NET.PDFImportedPage of the commercial O2S PDF4NET library: a page of an existing
// PDF file, as PDFsharp reads it for import into another document, its text and images read by PdfPig.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using O2S.Components.PDF4NET.PageObjects;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Annotations;
using UglyToad.PdfPig.Content;

namespace O2S.Components.PDF4NET
{
    public class PDFImportedPage : PDFPage
    {
        private readonly byte[] fileData;
        private readonly int pageIndex;

        internal PDFImportedPage(PDFDocument document, PdfPage page, byte[] fileData, int pageIndex)
            : base(document, page)
        {
            this.fileData = fileData;
            this.pageIndex = pageIndex;
        }

        /// <summary>The PDFsharp page, to be added to another PDFsharp document.</summary>
        public PdfPage ImportedPage
        {
            get { return Page; }
        }

        public PDFRotationMode Rotation
        {
            get { return (PDFRotationMode)(((Page.Rotate % 360) + 360) % 360); }
        }

        public PdfRectangle MediaBox
        {
            get { return Page.MediaBox; }
        }

        /// <summary>Width in points.</summary>
        public double Width
        {
            get { return Page.Width.Point; }
        }

        /// <summary>Height in points.</summary>
        public double Height
        {
            get { return Page.Height.Point; }
        }

        public PdfAnnotations Annotations
        {
            get { return Page.Annotations; }
        }

        /// <summary>
        /// The text of the page, its words separated by spaces.
        /// </summary>
        public string ExtractText()
        {
            using (UglyToad.PdfPig.PdfDocument document = UglyToad.PdfPig.PdfDocument.Open(fileData))
                return string.Join(" ", document.GetPage(pageIndex + 1).GetWords());
        }

        /// <summary>
        /// The images the page draws, with the box each is shown in (points, from the page's top left).
        /// </summary>
        public ReadOnlyCollection<PDFPageObject> ExtractPageObjects()
        {
            List<PDFPageObject> objects = new List<PDFPageObject>();
            using (UglyToad.PdfPig.PdfDocument document = UglyToad.PdfPig.PdfDocument.Open(fileData))
            {
                Page page = document.GetPage(pageIndex + 1);
                foreach (IPdfImage image in page.GetImages())
                {
                    byte[] data;
                    if (!image.TryGetPng(out data))
                        data = image.RawBytes.ToArray();
                    Bitmap bitmap;
                    try
                    {
                        bitmap = new Bitmap(new MemoryStream(data));
                    }
                    catch (ArgumentException)
                    {
                        continue;
                    }
                    UglyToad.PdfPig.Core.PdfRectangle bounds = image.Bounds;
                    RectangleF display = new RectangleF((float)bounds.Left, (float)(page.Height - bounds.Top), (float)bounds.Width, (float)bounds.Height);
                    objects.Add(new PDFImagePageObject(bitmap, display, (int)Math.Round(bounds.Rotation)));
                }
            }
            return objects.AsReadOnly();
        }
    }
}
