using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN capability identifiers.
    /// </summary>
    public enum TwCap
    {
        ICAP_AUTOBRIGHT = 0x1100,
        ICAP_BRIGHTNESS = 0x1101,
        ICAP_CONTRAST = 0x1103,
        ICAP_THRESHOLD = 0x1123,
    }
}
