/*
 * Option bits for FreeImage colour lookups; FICO_DEFAULT, FICO_RGB and FICO_NEAREST_COLOR are all
 * zero, so OR-ing them in changes nothing.
 */
namespace FreeImageAPI
{
	public enum FREE_IMAGE_COLOR_OPTIONS
	{
		FICO_DEFAULT = 0x00, /**< Default data type = RGB data*/
		FICO_RGB = 0x00, /**< RGB data*/
		FICO_RGBA = 0x01, /**< RGBA data*/
		FICO_NEAREST_COLOR = 0x00, /**< search RGB closest color palette index*/
		FICO_EQUAL_COLOR = 0x02, /**< scope RGB searching to current palette*/
		FICO_ALPHA_IS_INDEX = 0x04, /**< UNDOCUMENTED. Get alpha channel as index data*/
	}
}
