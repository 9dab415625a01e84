/*
 * Colour model FreeImage reports for a bitmap: min-is-white or min-is-black greyscale, RGB,
 * palette, RGBA or CMYK.
 */
namespace FreeImageAPI
{
	public enum FREE_IMAGE_COLOR_TYPE
	{
		FIC_MINISWHITE = 0,		/** min value is white */
		FIC_MINISBLACK = 1,		/** min value is black */
		FIC_RGB = 2,			/** RGB color model */
		FIC_PALETTE = 3,		/** color map indexed */
		FIC_RGBALPHA = 4,		/** RGB color model with alpha channel */
		FIC_CMYK = 5,			/** CMYK color model */
	}
}
