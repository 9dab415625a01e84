using System;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// TW_FIX32: a TWAIN fixed-point number (whole part and 1/65536 fraction).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct TwFix32
    {
        public short Whole;
        public ushort Frac;

        public float ToFloat()
        {
            return Whole + Frac / 65536F;
        }

        public static TwFix32 FromFloat(float value)
        {
            int fixedValue = (int)Math.Round(value * 65536.0);
            return new TwFix32 { Whole = (short)(fixedValue >> 16), Frac = (ushort)(fixedValue & 0xffff) };
        }
    }
}
