/*
 * Dithering methods used when reducing colour depth: Floyd and Steinberg error diffusion, Bayer
 * ordered matrices of 4, 8 or 16 pixels, and clustered-dot matrices of 6, 8 or 16 pixels. Values
 * are not ordered by matrix size; FID_BAYER16x16 is 6.
 */
namespace FreeImageAPI
{
	public enum FREE_IMAGE_DITHER
	{
		FID_FS = 0,			/** Floyd & Steinberg error diffusion */
		FID_BAYER4x4 = 1,	/** Bayer ordered dispersed dot dithering (order 2 dithering matrix) */
		FID_BAYER8x8 = 2,	/** Bayer ordered dispersed dot dithering (order 3 dithering matrix) */
		FID_CLUSTER6x6 = 3,	/** Ordered clustered dot dithering (order 3 - 6x6 matrix) */
		FID_CLUSTER8x8 = 4,	/** Ordered clustered dot dithering (order 4 - 8x8 matrix) */
		FID_CLUSTER16x16 = 5,/** Ordered clustered dot dithering (order 8 - 16x16 matrix) */
		FID_BAYER16x16 = 6,	/** Bayer ordered dispersed dot dithering (order 4 dithering matrix) */
	}
}
