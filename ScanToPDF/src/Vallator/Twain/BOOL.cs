using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN boolean value as a device reports it.
    /// </summary>
    public enum BOOL
    {
        FALSE = 0,
        TRUE = 1,
    }
}
