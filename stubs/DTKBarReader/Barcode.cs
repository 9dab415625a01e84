// Stand-in for DTKBarReader.Barcode of the commercial DTK Barcode Reader SDK: one barcode read on the image,
// with its text, type, box (pixels), corner points and reading direction.
namespace DTKBarReader
{
    public class Barcode
    {
        public string BarcodeString { get; internal set; }

        /// <summary>The symbology and the text, as the reader reports them.</summary>
        public string BarcodeInfoString { get { return Type + ": " + BarcodeString; } }

        public int BarcodeDataLen { get { return BarcodeString == null ? 0 : BarcodeString.Length; } }

        public BarcodeTypeEnum Type { get; internal set; }

        public BarcodeOrientationEnum Orientation { get; internal set; }

        /// <summary>The angle of the reading direction, in degrees counter-clockwise from left to right.</summary>
        public float Angle { get; internal set; }

        public int Left { get; internal set; }
        public int Top { get; internal set; }
        public int Right { get; internal set; }
        public int Bottom { get; internal set; }

        // The start edge (where reading begins) and the end edge, each by its two ends.
        public int BorderStartX1 { get; internal set; }
        public int BorderStartY1 { get; internal set; }
        public int BorderStartX2 { get; internal set; }
        public int BorderStartY2 { get; internal set; }
        public int BorderEndX1 { get; internal set; }
        public int BorderEndY1 { get; internal set; }
        public int BorderEndX2 { get; internal set; }
        public int BorderEndY2 { get; internal set; }
    }
}
