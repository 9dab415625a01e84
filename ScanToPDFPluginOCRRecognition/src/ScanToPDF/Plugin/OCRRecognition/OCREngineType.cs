/*
 * Names five OCR engine kinds; unnumbered, so DTK is 0, Tesseract 4.
 */
using ScanToPDF.Plugin.OCRRecognition;
using System.Windows.Forms;

namespace ScanToPDF.Plugin.OCRRecognition
{
    public enum OCREngineType
    {
        DTK,
        TOCR4,
        TOCR5,
        GdPicture,
        Tesseract
    }
}
