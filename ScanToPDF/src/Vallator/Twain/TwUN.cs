using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN units (ICAP_UNITS).
    /// </summary>
    public enum TwUN
    {
        TWUN_INCHES = 0,
        TWUN_CENTIMETERS = 1,
    }
}
