// Stand-in for DTKBarReader.IMGDILATE of the commercial DTK Barcode Reader SDK: an image filter, off or on.
namespace DTKBarReader
{
    public enum IMGDILATE
    {
        IMGDILATE_NONE = 0,
        IMGDILATE_VALUE = 1,
    }
}
