// Stand-in for O2S.Components.PDF4NET.Graphics.Barcodes.BarcodeEncodingException of the commercial O2S PDF4NET
// library: data that the barcode's symbology can't encode.
using System;

namespace O2S.Components.PDF4NET.Graphics.Barcodes
{
    public class BarcodeEncodingException : Exception
    {
        public BarcodeEncodingException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
