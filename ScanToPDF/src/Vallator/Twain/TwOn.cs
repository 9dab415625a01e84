using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN capability container types.
    /// </summary>
    public enum TwOn
    {
        TWON_ARRAY = 3,
        TWON_ENUMERATION = 4,
        TWON_ONEVALUE = 5,
        TWON_RANGE = 6,
    }
}
