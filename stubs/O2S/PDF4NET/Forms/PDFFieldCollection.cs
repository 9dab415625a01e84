// Stand-in for O2S.Components.PDF4NET.Forms.PDFFieldCollection of the commercial O2S PDF4NET library: the form
// fields of a page. A signature field added here has PDFsharp sign the document when it is saved.
using System;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Annotations;
using PdfSharp.Pdf.Signatures;

namespace O2S.Components.PDF4NET.Forms
{
    /// <summary>
    /// The form fields of a page.
    /// </summary>
    public class PDFFieldCollection
    {
        private readonly PdfPage page;

        internal PDFFieldCollection(PdfPage page)
        {
            this.page = page;
        }

        /// <summary>
        /// Adds a signature field: the document is signed (SHA-256, detached PKCS#7) with its certificate when it is saved.
        /// </summary>
        public void Add(PDFSignatureField field)
        {
            if (field == null || field.Signature == null || field.Signature.Certificate == null)
                throw new ArgumentException("A signature field needs a signature with a certificate.", "field");
            PdfDocument document = page.Owner;
            DigitalSignatureOptions options = new DigitalSignatureOptions
            {
                Location = field.Signature.Location ?? string.Empty,
                Reason = field.Signature.Reason ?? string.Empty,
                ContactInfo = field.Signature.ContactInfo ?? string.Empty,
                PageIndex = document.Pages.Cast<PdfPage>().ToList().IndexOf(page),
                // An invisible field of one point: PDFsharp asks for the appearance only of a field with an area.
                Rectangle = new XRect(0, 0, 1, 1),
                AppearanceHandler = new SignatureEntries(document, field.Signature)
            };
            DigitalSignatureHandler.ForDocument(document, new PdfSharpDefaultSigner(field.Signature.Certificate, PdfMessageDigestType.SHA256, null), options);
        }

        /// <summary>
        /// Draws no appearance; called once PDFsharp has made the signature dictionary, it writes the signer's name
        /// and contact there (PDFsharp writes only the reason and location).
        /// </summary>
        private class SignatureEntries : IAnnotationAppearanceHandler
        {
            private readonly PdfDocument document;
            private readonly Security.PDFDigitalSignature signature;

            public SignatureEntries(PdfDocument document, Security.PDFDigitalSignature signature)
            {
                this.document = document;
                this.signature = signature;
            }

            public void DrawAppearance(XGraphics gfx, XRect rect)
            {
                foreach (PdfDictionary dictionary in document.Internals.GetAllObjects().OfType<PdfDictionary>())
                    if (dictionary.Elements.GetName("/Type") == "/Sig")
                    {
                        if (!string.IsNullOrEmpty(signature.Name))
                            dictionary.Elements["/Name"] = new PdfString(signature.Name);
                        if (!string.IsNullOrEmpty(signature.ContactInfo))
                            dictionary.Elements["/ContactInfo"] = new PdfString(signature.ContactInfo);
                    }
            }
        }
    }
}
