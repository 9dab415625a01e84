// Stand-in for DTKBarReader.BarcodeReader of the commercial DTK Barcode Reader SDK: the reader with the members
// the barcode engine sets and calls. The reading is handed on to ZXing.Net: the page bitmap (or its scan
// rectangle) is searched for the asked types, at most BarcodesToRead barcodes (0: all), within the timeout;
// each barcode found gives its text, type, box, corner points and reading direction in page pixels.
// Threshold, image filters, quiet zone and scan interval are kept but ZXing has no equivalent for them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using ZXing;

namespace DTKBarReader
{
    public class BarcodeReader
    {
        // The DTK types and the ZXing formats that read them.
        private static readonly Dictionary<BarcodeTypeEnum, BarcodeFormat> Formats = new Dictionary<BarcodeTypeEnum, BarcodeFormat>
        {
            { BarcodeTypeEnum.i2of5, BarcodeFormat.ITF },
            { BarcodeTypeEnum.Code3of9, BarcodeFormat.CODE_39 },
            { BarcodeTypeEnum.Codabar, BarcodeFormat.CODABAR },
            { BarcodeTypeEnum.EAN128, BarcodeFormat.CODE_128 },
            { BarcodeTypeEnum.UPCA, BarcodeFormat.UPC_A },
            { BarcodeTypeEnum.UPCE, BarcodeFormat.UPC_E },
            { BarcodeTypeEnum.EAN13, BarcodeFormat.EAN_13 },
            { BarcodeTypeEnum.EAN8, BarcodeFormat.EAN_8 },
            { BarcodeTypeEnum.Code128, BarcodeFormat.CODE_128 },
            { BarcodeTypeEnum.CodeRSS, BarcodeFormat.RSS_14 },
            { BarcodeTypeEnum.GS1DataBar, BarcodeFormat.RSS_14 },
            { BarcodeTypeEnum.GS1DataBarExpanded, BarcodeFormat.RSS_EXPANDED },
            { BarcodeTypeEnum.dmtxSquare, BarcodeFormat.DATA_MATRIX },
            { BarcodeTypeEnum.dmtxRectangles, BarcodeFormat.DATA_MATRIX },
            { BarcodeTypeEnum.DataMatrix, BarcodeFormat.DATA_MATRIX },
            { BarcodeTypeEnum.MSI, BarcodeFormat.MSI },
            { BarcodeTypeEnum.PDF417, BarcodeFormat.PDF_417 },
            { BarcodeTypeEnum.QRCode, BarcodeFormat.QR_CODE },
            { BarcodeTypeEnum.Code93, BarcodeFormat.CODE_93 },
        };

        public BarcodeReader()
        {
            LicenseManager = new LicenseManager();
            BarcodeOrientation = BarcodeOrientationEnum.boAll;
            ScanRectangle = Rectangle.Empty;
            ScanInterval = 1;
            Threshold = 128;
        }

        public string Version { get { return "ZXing.Net " + typeof(ZXing.BarcodeReader).Assembly.GetName().Version; } }

        public LicenseManager LicenseManager { get; private set; }

        public BarcodeTypeEnum BarcodeTypes { get; set; }

        public BarcodeOrientationEnum BarcodeOrientation { get; set; }

        /// <summary>The most barcodes to return; 0 for all.</summary>
        public int BarcodesToRead { get; set; }

        /// <summary>Milliseconds a read may take; 0 for no limit.</summary>
        public int RecognitionTimeout { get; set; }

        /// <summary>The part of the image searched, in pixels; empty for the whole image.</summary>
        public Rectangle ScanRectangle { get; set; }

        public bool I2of5Checksum { get; set; }
        public bool Code11Checksum { get; set; }
        public bool Code39Checksum { get; set; }
        public bool Code93Checksum { get; set; }
        public bool Code39NoStartStop { get; set; }
        public ThresholdModeEnum ThresholdMode { get; set; }
        public int Threshold { get; set; }
        public int ThresholdCount { get; set; }
        public int ThresholdStep { get; set; }
        public DSPKL ImageDespeckle { get; set; }
        public IMGERODE ImageErode { get; set; }
        public IMGDILATE ImageDilate { get; set; }
        public IMGSHARP ImageSharp { get; set; }
        public QuietZoneSizeEnum QuietZoneSize { get; set; }
        public int ScanInterval { get; set; }

        private readonly Dictionary<string, object> extraParams = new Dictionary<string, object>();

        public void SetExtraParam(string name, object value)
        {
            extraParams[name] = value;
        }

        /// <summary>
        /// Reads the barcodes of the bitmap; a read that takes longer than RecognitionTimeout throws BarcodeReaderException.
        /// </summary>
        public Barcode[] ReadFromBitmap(Bitmap bitmap)
        {
            if (bitmap == null)
                throw new BarcodeReaderException("No image.");
            Rectangle area = new Rectangle(Point.Empty, bitmap.Size);
            if (ScanRectangle != Rectangle.Empty)
                area.Intersect(ScanRectangle);
            if (area.Width <= 0 || area.Height <= 0)
                return new Barcode[0];
            Bitmap part = area.Size == bitmap.Size ? new Bitmap(bitmap) : bitmap.Clone(area, bitmap.PixelFormat);
            List<BarcodeTypeEnum> asked = Formats.Keys.Where(t => (BarcodeTypes & t) != 0).ToList();
            if (asked.Count == 0)
                return new Barcode[0];
            // One search a format: ZXing's search for several barcodes stops at the first format it finds.
            List<BarcodeFormat> formats = asked.Select(t => Formats[t]).Distinct().ToList();
            Task<List<Result>> read = Task.Run(() =>
            {
                List<Result> found = new List<Result>();
                using (part)
                    foreach (BarcodeFormat format in formats)
                    {
                        ZXing.BarcodeReader reader = new ZXing.BarcodeReader();
                        reader.Options.TryHarder = true;
                        reader.Options.PossibleFormats = new List<BarcodeFormat> { format };
                        reader.Options.AssumeCode39CheckDigit = Code39Checksum;
                        found.AddRange(reader.DecodeMultiple(part) ?? new Result[0]);
                    }
                return found;
            });
            if (RecognitionTimeout > 0 ? !read.Wait(RecognitionTimeout) : !read.Wait(-1))
                throw new BarcodeReaderException("The barcode reading timed out.");
            List<Barcode> barcodes = new List<Barcode>();
            foreach (Result result in read.Result)
            {
                Barcode barcode = ToBarcode(result, area.Location, asked);
                if (barcode != null && (barcode.Orientation & BarcodeOrientation) != 0)
                    barcodes.Add(barcode);
                if (BarcodesToRead > 0 && barcodes.Count >= BarcodesToRead)
                    break;
            }
            return barcodes.ToArray();
        }

        private static Barcode ToBarcode(Result result, Point offset, List<BarcodeTypeEnum> asked)
        {
            if (result.ResultPoints == null || result.ResultPoints.Length < 2)
                return null;
            PointF[] points = result.ResultPoints.Where(p => p != null).Select(p => new PointF(p.X + offset.X, p.Y + offset.Y)).ToArray();
            // 1D: the start and end of the line read; 2D (QR): bottom left, top left, top right finder patterns.
            PointF startTop, startBottom, endTop, endBottom;
            if (points.Length >= 3 && result.BarcodeFormat != BarcodeFormat.PDF_417)
            {
                startTop = points[1];
                startBottom = points[0];
                endTop = points[2];
                endBottom = new PointF(endTop.X + startBottom.X - startTop.X, endTop.Y + startBottom.Y - startTop.Y);
            }
            else
            {
                startTop = startBottom = points[0];
                endTop = endBottom = points[points.Length - 1];
            }
            float dx = (endTop.X + endBottom.X - startTop.X - startBottom.X) / 2, dy = (endTop.Y + endBottom.Y - startTop.Y - startBottom.Y) / 2;
            double angle = Math.Atan2(-dy, dx) * 180 / Math.PI;
            if (angle < 0)
                angle += 360;
            BarcodeOrientationEnum orientation;
            if (angle < 45 || angle >= 315)
                orientation = BarcodeOrientationEnum.boLeftToRight;
            else if (angle < 135)
                orientation = BarcodeOrientationEnum.boBottomToTop;
            else if (angle < 225)
                orientation = BarcodeOrientationEnum.boRightToLeft;
            else
                orientation = BarcodeOrientationEnum.boTopToBottom;
            PointF[] corners = { startTop, startBottom, endTop, endBottom };
            return new Barcode
            {
                BarcodeString = result.Text,
                Type = TypeOf(result.BarcodeFormat, asked),
                Orientation = orientation,
                Angle = (float)angle,
                Left = (int)Math.Floor(corners.Min(p => p.X)),
                Top = (int)Math.Floor(corners.Min(p => p.Y)),
                Right = (int)Math.Ceiling(corners.Max(p => p.X)),
                Bottom = (int)Math.Ceiling(corners.Max(p => p.Y)),
                BorderStartX1 = (int)startTop.X, BorderStartY1 = (int)startTop.Y,
                BorderStartX2 = (int)startBottom.X, BorderStartY2 = (int)startBottom.Y,
                BorderEndX1 = (int)endTop.X, BorderEndY1 = (int)endTop.Y,
                BorderEndX2 = (int)endBottom.X, BorderEndY2 = (int)endBottom.Y,
            };
        }

        // The first asked DTK type that the ZXing format reads (Code 128 before EAN 128 when both are asked).
        private static BarcodeTypeEnum TypeOf(BarcodeFormat format, List<BarcodeTypeEnum> asked)
        {
            return asked.OrderByDescending(t => t == BarcodeTypeEnum.Code128).FirstOrDefault(t => Formats[t] == format);
        }
    }
}
