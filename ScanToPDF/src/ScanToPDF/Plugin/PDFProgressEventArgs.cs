using System;
using ScanToPDF;

namespace ScanToPDF.Plugin
{
    /// <summary>
    /// Progress of a long job (building a PDF, waiting for plug-ins) and the errors it meets.
    /// </summary>
    public class PDFProgressEventArgs : ScanToPDFBaseEventArgs
    {
        public enum ActionType
        {
            Start,
            Advance,
            Update,
            UpdateProgressBar,
            Resume,
            Finish,
            End,
            LoadPDF,
            ReOrderingPages,
            GetPassword,
            WriteError,
            AppendError,
            ProtectionError,
            PDFASaveFormatStandardsError,
        }

        public PDFProgressEventArgs(IScanToPDF scanToPDFInstance, ActionType action)
            : base(scanToPDFInstance)
        {
            Action = action;
        }

        public PDFProgressEventArgs(IScanToPDF scanToPDFInstance, ActionType action, string message, int minValue, int maxValue, int step, int currentValue)
            : this(scanToPDFInstance, action)
        {
            Message = message;
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.step = step;
            this.currentValue = currentValue;
        }

        public ActionType Action { get; set; }
        public string Message { get; set; }
        public int minValue;
        public int maxValue;
        public int step;
        public int currentValue;

        public int percent
        {
            get { return maxValue > minValue ? (int)(100L * (currentValue - minValue) / (maxValue - minValue)) : 0; }
        }

        public string FileName { get; set; }
        public Exception Exception { get; set; }
        public string Password { get; set; }
        public PDFDocumentSaveFormat PDFDocumentSaveFormat { get; set; }

        /// <summary>
        /// The localised explanation of the exception, where the language file has one for its message.
        /// </summary>
        public string TranslateExceptionMessage()
        {
            if (Exception == null || ScanToPDFInstance == null)
                return null;
            string key = "Error.PDFA." + Exception.GetType().Name;
            string text = ScanToPDFInstance.Localiser.ResourceString(key);
            return text == key ? Exception.Message : text;
        }
    }
}
