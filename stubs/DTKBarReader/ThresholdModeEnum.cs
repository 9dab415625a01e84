// Stand-in for DTKBarReader.ThresholdModeEnum of the commercial DTK Barcode Reader SDK.
namespace DTKBarReader
{
    public enum ThresholdModeEnum
    {
        tmAuto,
        tmAdaptive,
        tmFixed,
        tmMulti,
    }
}
