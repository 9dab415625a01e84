// Stand-in for O2S.Components.PDF4NET.Security.PDFDigitalSignature of the commercial O2S PDF4NET library: the
// certificate and the signer's details of a signature, written by PDFsharp when its field is added to a page.
using System.Security.Cryptography.X509Certificates;

namespace O2S.Components.PDF4NET.Security
{
    /// <summary>
    /// A digital signature: the certificate (with its private key) that signs, and what the signature says of the signing.
    /// </summary>
    public class PDFDigitalSignature
    {
        public X509Certificate2 Certificate { get; set; }

        /// <summary>
        /// The name of the person who signs.
        /// </summary>
        public string Name { get; set; }

        public string Location { get; set; }

        public string Reason { get; set; }

        public string ContactInfo { get; set; }
    }
}
