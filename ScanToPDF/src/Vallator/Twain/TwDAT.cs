using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN data argument types (DAT_): the second part of a triplet, naming the structure that pData points to.
    /// </summary>
    public enum TwDAT : ushort
    {
        DAT_NULL = 0x0000,
        DAT_CAPABILITY = 0x0001,
        DAT_EVENT = 0x0002,
        DAT_IDENTITY = 0x0003,
        DAT_PARENT = 0x0004,
        DAT_PENDINGXFERS = 0x0005,
        DAT_STATUS = 0x0008,
        DAT_USERINTERFACE = 0x0009,
        DAT_XFERGROUP = 0x000a,
        DAT_CALLBACK = 0x0010,
        DAT_ENTRYPOINT = 0x0403,
        DAT_IMAGEINFO = 0x0101,
        DAT_IMAGELAYOUT = 0x0102,
        DAT_IMAGENATIVEXFER = 0x0104,
    }
}
