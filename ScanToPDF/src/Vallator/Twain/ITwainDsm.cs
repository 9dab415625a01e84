using System;

namespace Vallator.Twain
{
    /// <summary>
    /// The entry point of a TWAIN data source manager: DSM_Entry(pOrigin, pDest, DG, DAT, MSG, pData), returning a TWRC code.
    /// </summary>
    public interface ITwainDsm
    {
        string Name { get; }
        ushort Entry(IntPtr pOrigin, IntPtr pDest, uint dg, ushort dat, ushort msg, IntPtr pData);
    }
}
