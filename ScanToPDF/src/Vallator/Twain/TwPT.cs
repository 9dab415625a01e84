using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN pixel types, i.e. colour modes (ICAP_PIXELTYPE).
    /// </summary>
    public enum TwPT
    {
        TWPT_BW = 0,
        TWPT_GRAY = 1,
        TWPT_RGB = 2,
        TWPT_PALETTE = 3,
        TWPT_CMY = 4,
        TWPT_CMYK = 5,
        TWPT_YUV = 6,
        TWPT_YUVK = 7,
        TWPT_CIEXYZ = 8,
        TWPT_LAB = 9,
        TWPT_SRGB = 10,
        TWPT_SCRGB = 11,
        TWPT_INFRARED = 16,
    }
}
