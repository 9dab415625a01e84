using System;

namespace Vallator.Twain
{
    /// <summary>
    /// TWAIN return codes (TWRC_) of a DSM_Entry call; on TWRC_FAILURE the condition code (DAT_STATUS) tells why.
    /// </summary>
    public enum TwRC : ushort
    {
        TWRC_SUCCESS = 0,
        TWRC_FAILURE = 1,
        TWRC_CHECKSTATUS = 2,
        TWRC_CANCEL = 3,
        TWRC_DSEVENT = 4,
        TWRC_NOTDSEVENT = 5,
        TWRC_XFERDONE = 6,
        TWRC_ENDOFLIST = 7,
        TWRC_INFONOTSUPPORTED = 8,
        TWRC_DATANOTAVAILABLE = 9,
    }
}
