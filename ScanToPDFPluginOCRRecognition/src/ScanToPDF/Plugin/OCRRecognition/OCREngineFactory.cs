/*
 * Builds the OCR engine for a requested engine type: a TOCR4 only for OCREngineType.TOCR4, and a
 * TOCR5 for any other value.
 */
namespace ScanToPDF.Plugin.OCRRecognition
{
	using OCREngines;

	internal class OCREngineFactory
	{
		internal IOCREngine Create(PlugInMain plugInMain, OCREngineType barcodeEngineType)
		{
			if (barcodeEngineType == OCREngineType.TOCR4)
			{
				return new TOCR4(plugInMain);
			}

			return new TOCR5(plugInMain);
		}
	}
}
