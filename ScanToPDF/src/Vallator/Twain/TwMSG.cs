using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN messages (MSG_): the third part of a triplet, the operation asked.
    /// </summary>
    public enum TwMSG : ushort
    {
        MSG_NULL = 0x0000,
        MSG_GET = 0x0001,
        MSG_GETCURRENT = 0x0002,
        MSG_GETDEFAULT = 0x0003,
        MSG_GETFIRST = 0x0004,
        MSG_GETNEXT = 0x0005,
        MSG_SET = 0x0006,
        MSG_RESET = 0x0007,
        MSG_QUERYSUPPORT = 0x0008,
        MSG_XFERREADY = 0x0101,
        MSG_CLOSEDSREQ = 0x0102,
        MSG_CLOSEDSOK = 0x0103,
        MSG_DEVICEEVENT = 0x0104,
        MSG_OPENDSM = 0x0301,
        MSG_CLOSEDSM = 0x0302,
        MSG_OPENDS = 0x0401,
        MSG_CLOSEDS = 0x0402,
        MSG_USERSELECT = 0x0403,
        MSG_DISABLEDS = 0x0501,
        MSG_ENABLEDS = 0x0502,
        MSG_ENABLEDSUIONLY = 0x0503,
        MSG_PROCESSEVENT = 0x0601,
        MSG_ENDXFER = 0x0701,
        MSG_STOPFEEDER = 0x0702,
        MSG_REGISTER_CALLBACK = 0x0902,
    }
}
