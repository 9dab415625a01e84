using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN page orientation (ICAP_ORIENTATION).
    /// </summary>
    public enum TwOR
    {
        TWOR_PORTRAIT = 0,
        TWOR_ROT90 = 1,
        TWOR_ROT180 = 2,
        TWOR_LANDSCAPE = 3,
        TWOR_AUTO = 4,
        TWOR_AUTOTEXT = 5,
        TWOR_AUTOPICTURE = 6,
    }
}
