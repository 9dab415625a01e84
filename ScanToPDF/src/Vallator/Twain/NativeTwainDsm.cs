using System;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// The Windows data source manager: TWAINDSM.dll (TWAIN 2), or the older twain_32.dll when that is all there is.
    /// Calling it where neither library exists throws DllNotFoundException.
    /// </summary>
    public class NativeTwainDsm : ITwainDsm
    {
        private bool useTwain32;

        [DllImport("TWAINDSM.dll", EntryPoint = "DSM_Entry", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort DSM_Entry(IntPtr pOrigin, IntPtr pDest, uint dg, ushort dat, ushort msg, IntPtr pData);

        [DllImport("twain_32.dll", EntryPoint = "DSM_Entry", CallingConvention = CallingConvention.Winapi)]
        private static extern ushort DSM_Entry32(IntPtr pOrigin, IntPtr pDest, uint dg, ushort dat, ushort msg, IntPtr pData);

        public string Name
        {
            get { return useTwain32 ? "twain_32.dll" : "TWAINDSM.dll"; }
        }

        public ushort Entry(IntPtr pOrigin, IntPtr pDest, uint dg, ushort dat, ushort msg, IntPtr pData)
        {
            if (!useTwain32)
            {
                try
                {
                    return DSM_Entry(pOrigin, pDest, dg, dat, msg, pData);
                }
                catch (DllNotFoundException)
                {
                    if (IntPtr.Size != 4)
                        throw;
                    useTwain32 = true;
                }
            }
            return DSM_Entry32(pOrigin, pDest, dg, dat, msg, pData);
        }
    }
}
