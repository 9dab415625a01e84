using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN capability identifiers.
    /// </summary>
    public enum TwCap
    {
        CAP_XFERCOUNT = 0x0001,
        ICAP_COMPRESSION = 0x0100,
        ICAP_PIXELTYPE = 0x0101,
        ICAP_UNITS = 0x0102,
        ICAP_XFERMECH = 0x0103,
        CAP_FEEDERENABLED = 0x1002,
        CAP_FEEDERLOADED = 0x1003,
        CAP_SUPPORTEDCAPS = 0x1005,
        CAP_AUTOFEED = 0x1007,
        CAP_INDICATORS = 0x100b,
        CAP_UICONTROLLABLE = 0x100e,
        CAP_DUPLEX = 0x1012,
        CAP_DUPLEXENABLED = 0x1013,
        ICAP_AUTOBRIGHT = 0x1100,
        ICAP_BRIGHTNESS = 0x1101,
        ICAP_CONTRAST = 0x1103,
        ICAP_ORIENTATION = 0x1110,
        ICAP_PHYSICALWIDTH = 0x1111,
        ICAP_PHYSICALHEIGHT = 0x1112,
        ICAP_XRESOLUTION = 0x1118,
        ICAP_YRESOLUTION = 0x1119,
        ICAP_SUPPORTEDSIZES = 0x1122,
        ICAP_THRESHOLD = 0x1123,
        ICAP_BITDEPTH = 0x112b,
    }
}
