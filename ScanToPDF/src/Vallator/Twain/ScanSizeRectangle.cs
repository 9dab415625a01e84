using System;
using System.Drawing;

namespace Vallator.Twain
{
    /// <summary>
    /// A scan area (left, top, width, height) together with the units it is expressed in; it can be read in any units.
    /// </summary>
    public class ScanSizeRectangle
    {
        private const float CentimetersPerInch = 2.54F;

        public ScanSizeRectangle(TwUN units, RectangleF coordinates)
        {
            SetCoordinates(units, coordinates);
        }

        public TwUN DeviceSizeUnits { get; private set; }

        public RectangleF Coordinates { get; private set; }

        public void SetCoordinates(TwUN units, RectangleF coordinates)
        {
            DeviceSizeUnits = units;
            Coordinates = coordinates;
        }

        public RectangleF GetCoordinates(TwUN units)
        {
            if (units == DeviceSizeUnits)
                return Coordinates;
            float factor = UnitsPerInch(units) / UnitsPerInch(DeviceSizeUnits);
            RectangleF c = Coordinates;
            return new RectangleF(c.Left * factor, c.Top * factor, c.Width * factor, c.Height * factor);
        }

        private static float UnitsPerInch(TwUN units)
        {
            switch (units)
            {
                case TwUN.TWUN_INCHES:
                    return 1F;
                case TwUN.TWUN_CENTIMETERS:
                    return CentimetersPerInch;
                default:
                    throw new ArgumentOutOfRangeException("units", units, null);
            }
        }
    }
}
