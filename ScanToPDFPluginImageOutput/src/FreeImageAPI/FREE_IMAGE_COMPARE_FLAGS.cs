/*
 * Bit flags choosing which parts of two images are compared; COMPLETE sets all four bits, value
 * 15.
 */
using System;

namespace FreeImageAPI
{
	[Flags()]
	public enum FREE_IMAGE_COMPARE_FLAGS
	{
		/**Compares image header. */
		HEADER = 1,
		/**Compares palette. */
		PALETTE = 2,
		/**Compares bit data. */
		DATA = 4,
		/**Compares meta data. */
		METADATA = 8,
		/**Compares complete image.*/
		COMPLETE = (HEADER | PALETTE | DATA | METADATA),
	}
}
