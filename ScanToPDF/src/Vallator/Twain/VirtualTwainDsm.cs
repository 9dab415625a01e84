using System;

namespace Vallator.Twain
{
    /// <summary>
    /// The virtual scanner's data source manager (ScanToPDF.Stubs, VirtualScanner.TwainDsm), used where no native DSM exists.
    /// </summary>
    public class VirtualTwainDsm : ITwainDsm
    {
        public string Name
        {
            get { return "Virtual TWAIN DSM"; }
        }

        public ushort Entry(IntPtr pOrigin, IntPtr pDest, uint dg, ushort dat, ushort msg, IntPtr pData)
        {
            return VirtualScanner.TwainDsm.DSM_Entry(pOrigin, pDest, dg, dat, msg, pData);
        }
    }
}
