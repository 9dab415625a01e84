/*
 * Mirrors the Win32 BITMAP structure field for field, with bmBits pointing at the pixel data.
 */
using System;

namespace FreeImageAPI
{
	[Serializable()]
	public struct BITMAP
	{
		public int bmType;
		public int bmWidth;
		public int bmHeight;
		public int bmWidthBytes;
		public ushort bmPlanes;
		public ushort bmBitsPixel;
		public IntPtr bmBits;
	}
}
