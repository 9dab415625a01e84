// Stand-in for DTKBarReader.DSPKL of the commercial DTK Barcode Reader SDK: an image filter, off or on.
namespace DTKBarReader
{
    public enum DSPKL
    {
        DSPKL_NONE = 0,
        DSPKL_VALUE = 1,
    }
}
