using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN data groups (DG_): the first part of a triplet.
    /// </summary>
    public enum TwDG : uint
    {
        DG_CONTROL = 0x0001,
        DG_IMAGE = 0x0002,
        DG_AUDIO = 0x0004,
    }
}
