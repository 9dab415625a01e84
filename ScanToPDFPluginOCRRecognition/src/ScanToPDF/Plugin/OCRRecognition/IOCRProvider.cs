/*
 * Declares the shared OCR contract: IOCREngine exposes identity and capability properties plus
 * initialise, terminate and recognition calls that report OCREngineExitCode values, alongside
 * recognition option flags, colour conversion choices and delegates for coordinate conversion and
 * cancellation checks.
 */
using System;
using ScanToPDF.Plugin.OCRRecognition;
using System.Drawing;
namespace ScanToPDF.Plugin.OCRRecognition {
    /// <summary>
    /// Maps a pixel rectangle to a float rectangle using the horizontal and vertical resolution
    /// passed in.
    /// </summary>
    public delegate System.Drawing.RectangleF ConvertCoordinatesDelegate(System.Drawing.Rectangle pixelCoordinates, float xRes, float yRes);
    public delegate bool CheckIfJobIsCancelled(int mJobNo);


    /// <summary>
    /// Each option is a distinct power of two, so options combine with bitwise OR; Silent |
    /// PageAutoRotation gives 9.
    /// </summary>
    [Flags()]
    public enum OCRRecognitionFlag : long
    {
        None = 0L,
        Silent = 1L,
        VisibleOnUI = 2L,
        DoNotEmbedTextInOutputDocument = 4L,
        PageAutoRotation = 8L,
        Sectioning = 4096L,
        PreventLineRemoval = 8192L,
        PreventDeskew = 16384L,
        PreventRemoveNoise = 32768L,
        InvertWholeImage = 65536L,
        IgnorePagesWithText = 1048576L,
        FavourSpeedOverAccuracy = 2097152L,
        OptimiseTextExtraction = 4194304L,
        AttemptSecondPass = 8388608L,
        UsePDFFormat = 268435456L,
        FavourOCRB = 536870912L,
        EarlyTermination = 1073741824L,

        /// <summary>
        /// Alias with the same value as Sectioning (4096), so setting or testing either touches the
        /// same bit.
        /// </summary>
        ComplexUse = Sectioning
    }

    public enum ColorConversionAlgorithm
    {
        Average,
        Luma_BT601,
        Luma_BT709,
        Desaturation,
        DecompositionMax,
        DecompositionMin,
        Red,
        Green,
        Blue,
        Histogram,
        Regions,
        Mean
    }

    public interface IOCREngine
    {
        String Name
        {
            get;
        }
        String Version
        {
            get;
        }
        bool IsEngineAvailable
        {
            get;
        }
        bool CanOCRColourImages
        {
            get;
        }
        OCREngineExitCode Initialise();
        OCREngineExitCode Initialise(bool silent);
        OCREngineExitCode Terminate();
        int MaxNumberOfWorkerThreads  { get; }
        OCREngineExitCode WorkerThreadInitialise();
        OCREngineExitCode WorkerThreadTerminate();
        OCREngineExitCode GetOCRFromFile(Object sender,OCRProcessEventArgs evArgs);
    }

}
