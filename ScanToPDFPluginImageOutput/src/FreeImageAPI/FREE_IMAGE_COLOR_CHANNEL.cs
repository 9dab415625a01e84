/*
 * Selects which channel of a FreeImage bitmap an operation uses: all RGB, one colour, alpha or
 * black, or, for complex-valued images, the real, imaginary, magnitude or phase part.
 */
namespace FreeImageAPI
{
	public enum FREE_IMAGE_COLOR_CHANNEL
	{
		FICC_RGB = 0x00, /** Use red, green and blue channels */
		FICC_RED = 0x01, /** Use red channel */
		FICC_GREEN = 0x02, /** Use green channel */
		FICC_BLUE = 0x03, /** Use blue channel */
		FICC_ALPHA = 0x04, /** Use alpha channel */
		FICC_BLACK = 0x05, /** Use black channel */
		FICC_REAL = 0x06, /** Complex images: use real part */
		FICC_IMAG = 0x07, /** Complex images: use imaginary part */
		FICC_MAG = 0x08, /** Complex images: use magnitude */
		FICC_PHASE = 0x09, /** Complex images: use phase */
	}
}
