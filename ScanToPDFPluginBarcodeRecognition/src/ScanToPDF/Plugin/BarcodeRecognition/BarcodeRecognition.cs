/*
 * Defines the contract every barcode engine implements: a name, an availability check, its
 * supported barcode types, and recognition over one page, plus an enum for choosing an engine.
 */
using ScanToPDF;
using System;
using System.Collections.Generic;
using System.Threading;


namespace ScanToPDF.Plugin.BarcodeRecognition
{
    internal interface IBarcodeRecognitionEngine : IDisposable
    {
        string Name { get; }
        bool IsEngineAvailable();
        List<BarcodeType> SupportedBarcodeTypes();
        List<BarcodeType> SupportedBarcodeTypes(bool include2DBarcodes);
        /// <summary>
        /// The status comes back as the return value and the barcodes found come back through the
        /// out list, so a caller reads both together.
        /// </summary>
        RecognitionResult DoRecognizeBarCodes(
            CancellationToken cancellationToken,
            ScanToPDFPage page,
            IBarcodeRecognitionParameters definition,
            out List<BarcodeToken> returnedBarcodes);
    }

    public enum BCEngine
    {
        Manual = 0,
        DTK = 1,
        ClearImage = 2,
        GdPicture = 4,
    }
}
