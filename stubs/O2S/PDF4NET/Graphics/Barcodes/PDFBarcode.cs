// Stand-in for O2S.Components.PDF4NET.Graphics.Barcodes.PDFBarcode of the commercial O2S PDF4NET library: a
// barcode of one symbology, encoded by ZXing.Net when its data is set and drawn by the page canvas.
using System;
using ZXing;
using ZXing.Common;

namespace O2S.Components.PDF4NET.Graphics.Barcodes
{
    public class PDFBarcode
    {
        private readonly BarcodeFormat format;
        private string data;

        /// <summary>
        /// A barcode of the symbology named: QRCode, DataMatrix, PDF417, Code128, Code39 or EAN13.
        /// </summary>
        public PDFBarcode(string symbology)
        {
            switch (symbology)
            {
                case "DataMatrix": format = BarcodeFormat.DATA_MATRIX; break;
                case "PDF417": format = BarcodeFormat.PDF_417; break;
                case "Code128": format = BarcodeFormat.CODE_128; break;
                case "Code39": format = BarcodeFormat.CODE_39; break;
                case "EAN13": format = BarcodeFormat.EAN_13; break;
                default: format = BarcodeFormat.QR_CODE; break;
            }
        }

        /// <summary>
        /// The data; BarcodeEncodingException when the symbology can't encode it.
        /// </summary>
        public string Data
        {
            get { return data; }
            set
            {
                try
                {
                    Matrix = new MultiFormatWriter().encode(value, format, 0, 0);
                }
                catch (Exception ex)
                {
                    Matrix = null;
                    throw new BarcodeEncodingException(ex.Message, ex);
                }
                data = value;
            }
        }

        public PDFRgbColor BarColor { get; set; }

        public PDFRgbColor TextColor { get; set; }

        /// <summary>
        /// The modules of the encoded data, quiet zone included (null until data is set).
        /// </summary>
        internal BitMatrix Matrix { get; private set; }

        /// <summary>
        /// A symbology of one row of bars, drawn with the data written below.
        /// </summary>
        internal bool IsLinear
        {
            get { return format == BarcodeFormat.CODE_128 || format == BarcodeFormat.CODE_39 || format == BarcodeFormat.EAN_13; }
        }
    }
}
