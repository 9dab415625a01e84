/*
 * Target depths and option bits for FreeImage colour conversion; several names share a value, e.g.
 * FICD_AUTO equals FICD_UNKNOWN.
 */
using System;

namespace FreeImageAPI
{
	[Flags()]
	public enum FREE_IMAGE_COLOR_DEPTH
	{
		FICD_UNKNOWN = 0,
		FICD_AUTO = FICD_UNKNOWN,
		FICD_01_BPP = 1,
		FICD_01_BPP_DITHER = FICD_01_BPP,
		FICD_04_BPP = 4,
		FICD_08_BPP = 8,
		FICD_16_BPP = 16,
		FICD_16_BPP_555 = (0x02 | FICD_16_BPP),
		FICD_24_BPP = 24,
		FICD_32_BPP = 32,
		FICD_REORDER_PALETTE = (0x400),
		FICD_FORCE_GREYSCALE = (0x800),
		FICD_COLOR_MASK = (0x3D),
		FICD_01_BPP_THRESHOLD = 3,
	}
}
