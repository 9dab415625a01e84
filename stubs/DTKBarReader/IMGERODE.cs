// Stand-in for DTKBarReader.IMGERODE of the commercial DTK Barcode Reader SDK: an image filter, off or on.
namespace DTKBarReader
{
    public enum IMGERODE
    {
        IMGERODE_NONE = 0,
        IMGERODE_VALUE = 1,
    }
}
