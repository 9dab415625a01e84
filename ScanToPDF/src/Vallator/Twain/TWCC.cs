using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN condition codes: the detail of the last failed operation.
    /// </summary>
    public enum TWCC
    {
        SUCCESS = 0,
        BUMMER = 1,
        LOWMEMORY = 2,
        NODS = 3,
        MAXCONNECTIONS = 4,
        OPERATIONERROR = 5,
        BADCAP = 6,
        BADPROTOCOL = 9,
        BADVALUE = 10,
        SEQERROR = 11,
        BADDEST = 12,
        CAPUNSUPPORTED = 13,
        CAPBADOPERATION = 14,
        CAPSEQERROR = 15,
        DENIED = 16,
        FILEEXISTS = 17,
        FILENOTFOUND = 18,
        NOTEMPTY = 19,
        PAPERJAM = 20,
        PAPERDOUBLEFEED = 21,
        FILEWRITEERROR = 22,
        CHECKDEVICEONLINE = 23,
    }
}
