// Stand-in for DTKBarReader.IMGSHARP of the commercial DTK Barcode Reader SDK: an image filter, off or on.
namespace DTKBarReader
{
    public enum IMGSHARP
    {
        IMGSHARP_NONE = 0,
        IMGSHARP_VALUE = 1,
    }
}
