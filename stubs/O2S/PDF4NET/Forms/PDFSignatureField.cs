// Stand-in for O2S.Components.PDF4NET.Forms.PDFSignatureField of the commercial O2S PDF4NET library: a signature
// field holding the signature that is made when the document is written.
using O2S.Components.PDF4NET.Security;

namespace O2S.Components.PDF4NET.Forms
{
    /// <summary>
    /// A signature form field.
    /// </summary>
    public class PDFSignatureField
    {
        public PDFSignatureField(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The signature made when the document is written.
        /// </summary>
        public PDFDigitalSignature Signature { get; set; }
    }
}
