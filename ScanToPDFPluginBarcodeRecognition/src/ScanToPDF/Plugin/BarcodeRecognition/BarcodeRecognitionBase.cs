/*
 * Defines the settings a barcode recognition run reads and the codes it reports. A caller asks
 * IBarcodeRecognitionParameters for TotalNumberOfPasses and fetches each pass's settings by index.
 * Each pass carries its own enabled flag, search area, barcode type, timeout handling,
 * thresholding and image cleanup options. The remaining enums name the values that those settings
 * and results take.
 */
using ScanToPDF;
using System;
using System.Drawing;
using System.Threading;

namespace ScanToPDF.Plugin.BarcodeRecognition
{
    /// <summary>
    /// Each of the nine cells of a 3x3 page grid has its own bit, so zones combine with bitwise OR:
    /// TopLeft | TopRight is 0x5. AnyWhere, 0x1FF (511), is all nine bits set.
    /// </summary>
    [Flags]
    public enum BarcodePositioning
    {
        TopLeft = 0x1,
        TopCenter = 0x2,
        TopRight = 0x4,
        MiddleLeft = 0x8,
        MiddleCenter = 0x10,
        MiddleRight = 0x20,
        BottomLeft = 0x40,
        BottomCenter = 0x80,
        BottomRight = 0x100,
        AnyWhere = 0x1FF
    }

    public interface IPassSpecificBarcodeRecognitionParameters
    {
        bool Enabled { get; }
        string Description {  get; }
		BarcodeDirection BarcodeDirection { get; }
        BarcodePositioning BarcodePositioning { get; }
        BarcodeType BarcodeType { get; }
        int NumberOfBarcodeRequested { get; }
        bool ErrorCheck { get; }
        bool AllowMissing3of9StartStopMarkers { get; }
        int Granularity { get; }
        int MinLength { get; }
        Rectangle RecognitionRectangle { get; }
        int RecognitionTimeout { get; }
        OnTimeoutProceedWithAction OnTimeoutProceedWithAction { get; }
        bool UseAdvancedParameters { get; }
        ThresholdMode ThresholdMode { get; }
        int Threshold { get; }
        int ThresholdCount { get; }
        int ThresholdStep { get; }
        int WhiteLines { get; }
        QuietZoneSizesEnum QuietZoneSize { get; }
        bool ImageDilate { get; }
        int ImageDilateSize { get; }
        bool ImageDespeckle { get; }
        int ImageDespeckleSize { get; }
        bool ImageSharpen { get; }
        bool ImageErode { get; }
        int ImageErodeSize { get; }
        string RegexCaptureString { get; }

    }
    public interface IBarcodeRecognitionParameters
    {
        int TotalNumberOfPasses { get; }
        IPassSpecificBarcodeRecognitionParameters
            GetPassSpecificBarcodeRecognitionParameters(int index);
    }
    public enum RecognitionResult
    {
        OK = 0,
        Error = 1,
        Timeout = 1000,
        TimeoutProceed = 1001,
        TimeoutStop = 1002,
        TimeoutError = 1003,
        InterruptedByTimeout = 1004,
        ParameterSettingError = 2000
    }

    /// <summary>
    /// The values here are the implicit 0, 1 and 2, so they do not match BCEngine numerically,
    /// where ClearImage is 2 and GdPicture is 4.
    /// </summary>
    public enum BarcodeEngineType
    {
        DTK,
        ClearImage,
        GdPicture
    }

    public enum ThresholdMode
    {
        Automatic,
        Adaptive,
        Fixed,
        Multiple
    }
    /// <summary>
    /// Numbering starts at 1, so the default value 0 is not a named member.
    /// </summary>
    public enum QuietZoneSizesEnum
    {
        ExtraSmall = 1,
        Small = 2,
        Normal = 3,
        Large = 4
    }

    /// <summary>
    /// These values equal the matching RecognitionResult timeout codes, so casting Stop (1002) to
    /// RecognitionResult gives TimeoutStop.
    /// </summary>
    public enum OnTimeoutProceedWithAction
    {
        Proceed = 1001,
        Stop = 1002,
        ErrorCase = 1003
    }
}
