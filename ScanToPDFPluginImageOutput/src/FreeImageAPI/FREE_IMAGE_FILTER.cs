/*
 * Resampling filters for FreeImage rescaling, numbered 0 to 5, from the constant box filter
 * through bilinear and cubic variants to Lanczos3.
 */
namespace FreeImageAPI
{
	public enum FREE_IMAGE_FILTER 
	{
		FILTER_BOX        =0,   /** Box, pulse, Fourier window, 1st order (constant) b-spline */
		FILTER_BICUBIC    =1,   /** Mitchell & Netravali's two-param cubic filter */
		FILTER_BILINEAR   =2,   /** Bilinear filter */
		FILTER_BSPLINE    =3,   /** 4th order (cubic) b-spline */
		FILTER_CATMULLROM =4,   /** Catmull-Rom spline, Overhauser spline */
		FILTER_LANCZOS3   =5,   /** Lanczos3 filter */
	}
}
