/*
 * Result codes for engine calls: OK is 0, Unknown -1, failures 30 to 34.
 */
namespace ScanToPDF.Plugin.OCRRecognition {
    public enum OCREngineExitCode
    {
        Unknown=-1,
        OK=0,
        OCREngineNotAvailable=30,
        OCRJobNotAvailable=31,
        OCRFailure=32,
        OCRTimeOut=33,
        OCRInvalidImage=34
    }
}
