// Stand-in for DTKBarReader.QuietZoneSizeEnum of the commercial DTK Barcode Reader SDK.
namespace DTKBarReader
{
    public enum QuietZoneSizeEnum
    {
        qzsOff = 0,
        qzsSmall = 1,
        qzsNormal = 2,
        qzsLarge = 3,
    }
}
